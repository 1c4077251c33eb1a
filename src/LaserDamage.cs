using UnityEngine;

/// <summary>
/// What LaserEffect hands to an enemy it hits: who fired, where the beam hit and how much health it takes.
/// </summary>
[System.Serializable]
public class LaserDamage
{
    public Transform sender;
    public Vector3 hitPosition;
    public int damageValue;
}
