using UnityEngine;

/// <summary> Marker: an object carrying it receives damage (see ColliderCache). </summary>
public class DamageHandler : MonoBehaviour
{
}
