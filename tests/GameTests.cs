/*
 * Drives the game through Program's helpers and checks the text that State reports, or objects
 * found in the scene. Each test advances frames, sends trigger tags or calls LevelManager
 * directly, and reads or resets the static score and highScore of LevelManager and the state of
 * Particle.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelManager;
using static Particle;
using static Program;
using static UnityEngine.Object;

// Statics carry over between tests, so values are relative.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts with a freshly built scene.
    /// </summary>
    LevelManager levelManager = BuildScene();

    [Fact]
    public void FramesRaiseTheScore()
    {
        // One point per frame: five frames add five to both score texts.
        int expected = score + 5;
        Frames(5);
        Assert.StartsWith($"SCORE: {expected} | score {expected} |", State());
    }

    /// <summary>
    /// Particle form dies on Obstacle, wave form on BlackHole; the other tags leave the run going.
    /// </summary>
    [Theory]
    [InlineData(statesParticle.particle, "Obstacle", "Entrance", "Distorsionater")]
    [InlineData(statesParticle.wave, "BlackHole", "Obstacle")]
    public void TriggersEndTheRunByForm(statesParticle form, string deadly, params string[] harmless)
    {
        state = form;
        foreach (string tag in harmless)
            Hit(tag);
        Assert.Contains("game over hidden", State());
        Hit(deadly);
        Assert.Contains("game over shown", State());
    }

    [Fact]
    public void GameOverFreezesAndKeepsTheHighScore()
    {
        // Zeroed so that this run's score becomes the high score.
        highScore = 0;
        Frames(1);
        Hit("BlackHole");
        Frames(2);
        int final = score;
        Assert.Contains($"score {final} | high score {final} | game over shown | time scale 0", State());
        AudioSource sound = Assert.Single(FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name == "game over");
        // The game over sound plays at the camera's position.
        Assert.Equal(new Vector3(0, 0, -10), sound.transform.position);
        levelManager.RestartLevel();
        Hit("BlackHole"); // a lower score
        Assert.Contains($"| high score {final} |", State());
    }

    [Fact]
    public void RestartStartsAFreshRun()
    {
        highScore = 0;
        Frames(1);
        LevelSpawner oldLevel = FindObjectOfType<LevelSpawner>();
        Transform particle = FindObjectOfType<Particle>().transform, camera = FindObjectOfType<MainCamera>().transform;
        // Moved, drained and switched to wave so that the restart has something to reset.
        particle.position = camera.position = new Vector3(3, 1, 0);
        FindObjectOfType<Slider>().value = 40;
        state = statesParticle.wave;
        Hit("BlackHole");
        levelManager.RestartLevel();
        Assert.NotSame(oldLevel, FindObjectOfType<LevelSpawner>());
        Assert.StartsWith($"SCORE: 0 | score 0 | high score {highScore} | game over hidden | time scale 1 | scene 0 | levels 1 | life 100", State());
        Assert.Equal((statesParticle.particle, Vector3.zero, new Vector3(0, 0, -10)), (state, particle.position, camera.position));
    }

    [Fact]
    public void NextLevelLoadsTheNextScene()
    {
        levelManager.LoadNextLevel();
        Assert.Contains("| scene 1 |", State());
    }

    [Fact]
    public void SoundFollowsTheForm()
    {
        state = statesParticle.particle;
        Frames(29);
        Assert.EndsWith("playing: engine start 1", State());
        // The start clip gives way to the loop between frames 29 and 31, and in particle form the
        // wave loop plays at volume 0.
        Frames(2);
        Assert.EndsWith("playing: engine loop 1, wave loop 0", State());
        state = statesParticle.wave;
        Frames(1);
        Assert.EndsWith("playing: engine loop 0, wave loop 1", State());
    }

    [Fact]
    public void LevelsDestroyThemselvesUnlessTheGameIsOver()
    {
        // 610 frames run past the 10 second timeToDestroy set in BuildScene.
        Frames(610);
        Assert.Contains("| levels 0 |", State());
        BuildScene();
        // After a game over the same number of frames leaves the level in place.
        Hit("BlackHole");
        Frames(610);
        Assert.Contains("| levels 1 |", State());
    }
}
