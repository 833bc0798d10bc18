using UnityEngine;

/// <summary>
/// The player's button input; the bullets only declare a field of it.
/// </summary>
public class ButtonInput : MonoBehaviour
{
}
