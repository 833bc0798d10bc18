using UnityEngine;

/// <summary>
/// Health of whatever can be hurt (the player, an enemy).
/// </summary>
public class DealDamage : MonoBehaviour
{
    public int health;

    // Every caller passes 0f for the two floats.
    public void Attack(GameObject victim, int damage, float unused1, float unused2)
    {
        victim.GetComponent<DealDamage>().health -= damage;
    }
}
