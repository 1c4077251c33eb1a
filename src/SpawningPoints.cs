using UnityEngine;

public class SpawningPoints : MonoBehaviour
{
    /// <summary>
    /// Set while a boss is fighting; EnemyDestroyer clears it when the boss dies.
    /// </summary>
    public static bool isBossFight;
}
