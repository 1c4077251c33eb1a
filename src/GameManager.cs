using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by EnemyDestroyer when a boss kill completes the wave.
    /// </summary>
    public static bool trigerOnceComp;
}
