using UnityEngine;

public class GameOverDetection : MonoBehaviour
{

    string cstrEntrance = "Entrance";
    string cstrBlackHole = "BlackHole";
    string cstrDistorsionater= "Distorsionater";

    /// <summary>
    /// Entrance and Distorsionater never end the run, BlackHole ends it in either form, and any
    /// other trigger ends it only in particle form.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D trigger) //parameter
    {
        //Ignore our entrance collider.
        if (trigger.tag == cstrEntrance || trigger.tag == cstrDistorsionater)
        {
        }

            //if collide with the the black hole you die
        else if (trigger.tag == cstrBlackHole)
            {
                FindObjectOfType<LevelManager>().GameOver();
            }

            //if you are a particle you die on the obstacles
        else if (Particle.state == Particle.statesParticle.particle)
            {
                FindObjectOfType<LevelManager>().GameOver();
            }

    }
}
