using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    [SerializeField]
    private float timeToDestroy;
    private float timeWating; 

    // Update is called once per frame
    private void Update()
    {
        timeWating += Time.deltaTime; // counts the time since the start of the Update

        // Time.deltaTime is zero while Time.timeScale is 0, so nothing expires during game over.
        if (timeWating > timeToDestroy) // Waits untill the  TimeWaiting surpass the given amount of time  
        {
            Destroy(transform.gameObject); //Destroy the game object it's attached on.
        }
    }
}
