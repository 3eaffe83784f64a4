/*
 * Marks an enemy car's spawn point, its behaviour type and its start dash speed.
 */
using UnityEngine;

public class EnemyCarSpawnData : MonoBehaviour
{
    public EnemyCarType carType;
    public float StartDashPower;

    void OnDrawGizmos() {
    }
}
