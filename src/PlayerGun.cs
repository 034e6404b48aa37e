using UnityEngine;

/// <summary>
/// Marks the gun slot of the menu's player preview.
/// </summary>
public class PlayerGun : MonoBehaviour
{
}
