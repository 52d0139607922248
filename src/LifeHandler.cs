/*
 * Holds the full life value that the life slider starts from.
 */
using UnityEngine;

public class LifeHandler : MonoBehaviour
{
    public static float maxLife = 100;
}
