// Plays the engine's part and no more: builds the scene, runs frames and passes typed input on.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    static GameObject gameOverPanel;
    static Text textScore, textScoreInGame, textHighScore;

    /// <summary>
    /// Builds the scene and returns its LevelManager; tests call it before each case, so it must
    /// undo what an earlier run left behind.
    /// </summary>
    public static LevelManager BuildScene()
    {
        // Loading scene 0 first empties the scene and pending coroutines, so objects of an earlier
        // build are not found again.
        SceneManager.LoadScene(0);
        // timeScale is a static that survives the load, and a game over sets it to 0.
        Time.timeScale = 1;
        new GameObject("camera", typeof(MainCamera), typeof(CameraShake)).transform.position = new Vector3(0, 0, -10);
        new GameObject("particle", typeof(Particle), typeof(GameOverDetection));
        GameObject sound = new GameObject("sound", typeof(AudioSource));
        sound.Add(new AudioManager
            { engineStartClip = Clip("engine start"), engineLoopClip = Clip("engine loop"), waveLoopClip = Clip("wave loop") });
        // The wave loop gets its own AudioSource, a child of sound's transform, apart from the one
        // on sound itself.
        new GameObject("wave", typeof(AudioSource)).transform.SetParent(sound.transform);
        new GameObject("life").Add(new Slider { value = LifeHandler.maxLife });
        GameObject level = new GameObject("level", typeof(LevelSpawner), typeof(AutoDestroy));
        Engine.scene.Remove(level); // a prefab is an asset, outside the scene
        // 10 seconds is 600 frames at the 1/60 s step of Frames, so levels go after about 600
        // frames of unfrozen time.
        Set(level.GetComponent<AutoDestroy>(), new { timeToDestroy = 10f });
        Transform levelPosition = new GameObject("first level position").transform;
        Instantiate(level, levelPosition.position, Quaternion.identity);
        gameOverPanel = new GameObject("game over panel");
        gameOverPanel.SetActive(false);
        textScore = new GameObject("score").Add(new Text { text = "0" });
        textScoreInGame = new GameObject("in-game score").Add(new Text { text = "SCORE: 0" });
        textHighScore = new GameObject("high score").Add(new Text { text = "0" });
        LevelManager levelManager = new GameObject("level manager").Add(new LevelManager());
        // Each property name must match a private field of LevelManager; textScore and the other
        // two take their names from the locals.
        Set(levelManager, new { GameOverGUI = gameOverPanel, firstLevel = level, firstLevelPosition = levelPosition,
            textScore, textScoreInGame, textHighScore, gameOver = Clip("game over") });
        return levelManager;
    }

    /// <summary>
    /// Clips last one second, after which a source that does not loop stops playing.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

    // Sets private fields as the editor would.
    static void Set(object target, object values)
    {
        // Copies each property of the anonymous object into the private instance field of the same
        // name; a name with no such field makes GetField return null and SetValue throw.
        foreach (PropertyInfo value in values.GetType().GetProperties())
            target.GetType().GetField(value.Name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value.GetValue(values));
    }

    public static void Frames(int count)
    {
        // Each frame advances one sixtieth of a second of real time, which Time.timeScale scales
        // into game time.
        for (int i = 0; i < count; i++)
            Engine.Frame(1 / 60f);
    }

    // The particle enters a trigger, as the physics engine would tell it.
    public static void Hit(string tag) => FindObjectOfType<GameOverDetection>()?.gameObject
        .SendMessage("OnTriggerEnter2D", new GameObject("trigger") { tag = tag }.Add(new Collider2D()));

    // What the player sees and hears.
    public static string State() => $"{textScoreInGame.text} | score {textScore.text} | high score {textHighScore.text}"
        + $" | game over {(gameOverPanel.activeSelf ? "shown" : "hidden")} | time scale {Time.timeScale}"
        + $" | scene {SceneManager.GetActiveScene().buildIndex} | levels {FindObjectsOfType<LevelSpawner>().Length}"
        + $" | life {FindObjectOfType<Slider>()?.value} | playing: " + string.Join(", ", FindObjectsOfType<AudioSource>()
            .Where(source => source.isPlaying).Select(source => $"{source.clip.name} {source.volume}"));

    public static void Main()
    {
        BuildScene();
        // Reads commands until end of input and prints the state after every line, recognised or
        // not.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            switch (line.Split(' '))
            {
                case ["frames", var frames] when int.TryParse(frames, out int count): Frames(count); break;
                // Only the two enum names get through the pattern, so Enum.Parse cannot fail.
                case ["form", var form and ("wave" or "particle")]:
                    Particle.state = Enum.Parse<Particle.statesParticle>(form);
                    break;
                case ["hit", var tag]: Hit(tag); break;
                case ["restart"]: FindObjectOfType<LevelManager>()?.RestartLevel(); break;
                case ["next"]: FindObjectOfType<LevelManager>()?.LoadNextLevel(); break;
            }
            Console.WriteLine(State());
        }
    }
}
