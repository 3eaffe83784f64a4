/*
 * A helicopter that loops along an iTweenPath instead of chasing the player; wind and the rotor
 * still run from the base class.
 */
using UnityEngine;

public class PathMovementHeli : Heli
{
	[SerializeField]
	private string PathName;
	[SerializeField]
	private float moveTime;
	[SerializeField]
	private iTweenPath path;

	float timeCnt = 0;

	Vector3[] nodes;

	protected override void Awake()
	{
		base.Awake();

		nodes = path.nodes.ToArray();
		transform.position = nodes[0];
	}

	protected override void updateMove()
	{
		timeCnt += Time.deltaTime;
		// Wraps elapsed time into 0..1; for example, moveTime 20 and timeCnt 25 give 0.25.
		var ratio = (timeCnt % moveTime) / moveTime;
		var targetPos = iTween.PointOnPath(nodes, ratio);

		heliRigid.MovePosition(targetPos);

		var next = Mathf.Clamp(ratio - 0.05f, 0f, 1f);
		var selfPos = iTween.PointOnPath(nodes, next);

		var diff = targetPos - selfPos;
		float rot = Mathf.Atan2(diff.x, diff.z) * Mathf.Rad2Deg;

		var euler = transform.localEulerAngles;
		euler.x = 10f;
		// Yaw follows the path direction, offset by 90 degrees, with a fixed 10 degree pitch.
		euler.y = rot - 90f;
		transform.localEulerAngles = euler;
	}
}
