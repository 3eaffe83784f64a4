/*
 * Component holding a public WaitTime value for a placed move point.
 */
using UnityEngine;

public class HumanMovePos : MonoBehaviour
{
	public float WaitTime;
}
