/*
 * Per-spawn settings: the human type and the ordered points that a walker cycles through.
 */
using UnityEngine;

public class HumanSpawnData : MonoBehaviour
{
	public HumanType SpawnHumanType;
	public GameObject[] MovePosDatas;
}
