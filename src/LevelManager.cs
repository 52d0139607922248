using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LevelManager : MonoBehaviour
{
    //GameObject is a base class for all entities in Unity Scenes.
    [SerializeField]
    private GameObject GameOverGUI;
    [SerializeField]
    private GameObject firstLevel;
    [SerializeField]
    private Transform firstLevelPosition;
    [SerializeField]
    private Text textScore;
    [SerializeField]
    private Text textScoreInGame;
    [SerializeField]
    private Text textHighScore;
    /// <summary>
    /// Static, so the best score is shared by all instances and survives scene loads.
    /// </summary>
    public static int highScore;
    [SerializeField]
    private AudioClip gameOver;
    public static int score = 0;
    private bool done = false;
    private float timePrev;

    private void Start()
    {}

    void Update()
    {
        // Adds one per frame, so the score rate follows the frame rate. GameOver sets timeScale to
        // 0, which stops the counting.
        if(Time.timeScale > 0)
            {
                score ++;
                UpdateScore(score);
            }
    }

    public void GameOver()
    {
        GameOverGUI.SetActive(true); //enables GameOver
        Time.timeScale = 0; // freezes game.
        AudioSource.PlayClipAtPoint(gameOver, FindObjectOfType<MainCamera>().transform.position);
        // Runs after the freeze, so the score it compares can no longer grow.
        UpdateHighScore(); //update finals highscore
    }

    public void RestartLevel()
    {
        Time.timeScale = 1;
        GameOverGUI.SetActive(false);
        FindObjectOfType<MainCamera>().RestartCamera();
        SpawnFirstLevel();
        FindObjectOfType<Particle>().RestartParticle(); 
        // Refills the first Slider found to LifeHandler.maxLife.
        FindObjectOfType<Slider>().value = LifeHandler.maxLife;
        // Resets the score and both score texts but keeps highScore.
        UpdateScore(0);
        done = false;
    }
 
    public void SpawnFirstLevel()
    {
        // Old levels are gathered before the new one is instantiated, so the fresh level is never
        // in the destroy list.
        DestroyAllLevels();
        Instantiate(firstLevel, firstLevelPosition.position, Quaternion.identity); // spawns the first levle. 
    }

    public void DestroyAllLevels()
    {
        //Returns an array of all active objects of `type`.
        LevelSpawner[] levels = FindObjectsOfType<LevelSpawner>();
        foreach (LevelSpawner level in levels)
        {
            Destroy(level.gameObject); // Destroys the level game object.
        }
    }

    //Update highscore:
    public void UpdateHighScore()
    {
        if(score > highScore) // if score is greater then high score
        {
            highScore = score;  //high score now the current high score
            textHighScore.text = highScore.ToString();
        }
    }

    public void UpdateScore(int value)
    {
        score = value; // score is value in game (starts from zero)
        textScore.text = score.ToString();
        textScoreInGame.text = "SCORE: " + score.ToString();
    }

    // load next scene
    public void LoadNextLevel()
    {
        // Requires a scene after the active one in the build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    IEnumerator shakeit()
    {
        // Integer Random.Range excludes the maximum, so each axis gets 0 or 1.
        CameraShake.Shake(new Vector3(Random.Range(0, 2), Random.Range(0, 2), Random.Range(0, 2)), 0.1f);
        yield return new WaitForSeconds(0.5f);
        CameraShake.Shake(Vector3.zero, 0.05f);
    }
}
