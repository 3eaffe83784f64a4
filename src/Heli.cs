/*
 * A helicopter that, for 30 seconds after coming near, flies ahead of the player, bobs up and down
 * and turns to face them. After that it heads for a fixed far point at height 60. On each physics
 * step, updateMove sets the velocity from calcYPosition and calcPower, updateWind pushes nearby
 * bodies, and updateRoter spins the rotor. Going out of range resets the position, the rotation
 * and the bob phase.
 */
using UnityEngine;

public class Heli : StageObjectBase
{
	[SerializeField]
	private GameObject model;
	[SerializeField]
	private Transform roterModel;

	private const float targetForwardDistance = 35f;

	private const float targetYPosition = 6;
	private const float targetYRange = 2f;
	private const float targetYRangeAngleSpeed = 10f;

	[SerializeField]
	protected Rigidbody heliRigid;

	[SerializeField]
	private ParticleSystem dustParticle;

	private const float ChaseDuration = 30f;

	private float angleOffSet;

	private float chaseEndTime;

	private float nextWindTime;
	private const float WindInterval = 0.05f;
	private const float WindRange = 45f;
	private const float WindPower = 150.0f;


	public override void OnDisableOnFar()
	{
		base.OnDisableOnFar();

		transform.position = startPos;
		transform.rotation = startRot;
		// Restarting this clock makes the cosine in calcYPosition begin at its top height of 8.
		angleOffSet = Time.time;
	}

	public override void OnEnableOnNear()
	{
		base.OnEnableOnNear();

		chaseEndTime = Time.time + ChaseDuration;
	}

	void FixedUpdate()
	{
		updateMove();
		updateWind();
		updateRoter();
	}

	protected virtual void updateMove()
	{
		var playerRigid = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer().GetRigidbody();

		var targetPos = playerRigid.transform.position + playerRigid.transform.forward * targetForwardDistance;

		targetPos.y = calcYPosition(playerRigid.position);

		Debug.DrawLine(transform.position, targetPos);

		if (Time.time >= chaseEndTime)
		{
			targetPos = new Vector3(-1000f, 60f, 0);
		}

		// Only the direction toward the target is kept, so the 0.01 lerp factor never changes the
		// speed; calcPower alone sets it.
		var lerpPos = Vector3.Lerp(transform.position, targetPos, 0.01f);

		var sa = lerpPos - transform.position;
		sa.Normalize();
		heliRigid.velocity = sa * calcPower( targetPos);

		Debug.DrawLine(transform.position, transform.position + sa * calcPower(targetPos) , Color.red);

	    
		// Rotate.
	    var lookRot = Quaternion.LookRotation(playerRigid.position - transform.position);
		var euler = lookRot.eulerAngles;
		// Pitch is forced to 20 degrees while yaw comes from facing the player. Each step closes
		// 10% of the remaining turn.
		euler.x = 20f;
		lookRot = Quaternion.Euler(euler);
		transform.rotation = Quaternion.Lerp(transform.rotation, lookRot, 0.1f);
	}

	private float calcYPosition( Vector3 playerPos)
	{
		var diff = transform.position - playerPos;

		// This is the squared horizontal distance, so it is compared against squared limits. At
		// 2450 or more the target height becomes 1000, at 1235 or more it becomes 60, and anything
		// closer bobs.
		float distance = diff.x * diff.x + diff.z * diff.z;

		float next = 10f;

		if (Time.time >= chaseEndTime)
		{
			next = 60f;
		}
		else if (distance >= 35 * 35 * 2)
		{
			next = 1000;
		}
		else if (distance >= 1235)
		{
			next = 60f;
		}
		else
		{
			float localTime = Time.time - angleOffSet;
			// The height bobs between 4 and 8 with a 36 second period. For example, 9 seconds in,
			// cos(90°) is 0 and the height is 6.
			next = targetYPosition + Mathf.Cos(localTime * targetYRangeAngleSpeed * Mathf.Deg2Rad) * targetYRange;
		}
		return next;
	}

	private float calcPower(Vector3 targetPos)
	{
		float next = 10f;

		// Speed depends on distance to the target: 50 at 70 or more, 20 at 35 or more, 0 within
		// 10, and 10 in between. For example, 20 units away gives 10.
		float distance = Vector3.Distance(transform.position, targetPos);

		if (Time.time >= chaseEndTime)
		{
			next = 30f;
		}
		else if (distance >= 70)
		{
			next = 50f;
		}
		else if (distance >= 35)
		{
			next = 20;
		}
		else if (distance <= 10)
		{
			next = 0;
		}
		else
		{
			next = 10;
		}

		return next;
	}


	private void updateWind()
	{
		if (Time.time >= nextWindTime)
		{
			nextWindTime = Time.time + WindInterval;
		}
		else
		{
			return;
		}

		var pos = transform.position;
		pos.y = SingletonMonoBehaviour<StageMgr>.Instance.GetGroundTopPosY();
		dustParticle.transform.position = pos;

		// Finds colliders within 45 units of the ground point below the helicopter and pushes each
		// attached rigidbody other than its own away from the helicopter.
		var overlayed = Physics.OverlapSphere(pos, WindRange);

		for (int i = 0; i < overlayed.Length; i++)
		{
			if (overlayed[i].attachedRigidbody == heliRigid) continue;
			if(overlayed[i].attachedRigidbody)
			{
				overlayed[i].attachedRigidbody.AddExplosionForce(WindPower, transform.position, WindPower);
			}
		}
	}

	private void updateRoter()
	{
		var euler = roterModel.transform.localEulerAngles;
		euler.z += 111f;
		roterModel.transform.localEulerAngles = euler;
	}
}
