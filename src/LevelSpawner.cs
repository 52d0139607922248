using UnityEngine;

//marks a spawned level
public class LevelSpawner : MonoBehaviour
{
}
