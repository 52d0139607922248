/*
 * Records the camera position when it starts; RestartCamera moves it back there.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    private Vector3 startPosition;

    private void Start()
    {
        startPosition = transform.position;
    }

    public void RestartCamera()
    {
        transform.position = startPosition;
    }
}
