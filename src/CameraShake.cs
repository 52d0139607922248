/*
 * Shakes the camera: Shake starts a coroutine on the first active CameraShake, which offsets the
 * camera around the position it read when started and restores that position once the summed
 * Time.deltaTime reaches duration.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    //moves the camera by amount, to alternate sides each frame, for duration seconds
    public static void Shake(Vector3 amount, float duration)
    {
        // With no active CameraShake in the scene this is null and the next line throws.
        CameraShake shake = FindObjectOfType<CameraShake>();
        shake.StartCoroutine(shake.Shaking(amount, duration));
    }

    IEnumerator Shaking(Vector3 amount, float duration)
    {
        Vector3 place = transform.position;
        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            transform.position = place + amount;
            amount = -amount;
            yield return null;
        }
        transform.position = place;
    }
}
