using UnityEngine;

/// <summary>
/// An enemy; UpgradesMenu sets the damage the player's bullets do to it.
/// </summary>
public class Enemy : MonoBehaviour
{
    public int damageToEnemy;
}
