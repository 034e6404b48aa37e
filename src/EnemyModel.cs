using UnityEngine;

/// <summary> An enemy in battle; enemy_ID is its row id in the enemy table. </summary>
public class EnemyModel : MonoBehaviour
{
    public string enemy_ID;
}
