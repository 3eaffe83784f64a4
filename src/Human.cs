/*
 * A pedestrian that stands or walks under an Animator until any moving rigidbody enters its
 * trigger, then goes limp as a physics ragdoll. Start caches the ragdoll parts and switches to the
 * animated state. SetHumanType supplies the spawn data whose points Walk-type humans loop through.
 * Nothing in this class switches a ragdoll back to walking.
 */
using UnityEngine;

public class Human : MonoBehaviour
{
	private const float walkSpeed = 1.1f;
	private const float walkIdleTime = 10f;

	[SerializeField]
	private Collider walkingCollider;

	[SerializeField]
	private GameObject ragdollRoot;
	private Collider[] ragdollColliders;
	private Rigidbody[] ragdollRigids;
	private Vector3[] ragdollLocalPoss;

	[SerializeField]
	private Animator animator;

	private bool isRagdoll = true;

	private HumanSpawnData spawnData;

	private HumanType type;
	private HumanAnimState animState;

	private float nextWalkStateChangeTime;

	private int walkPositionIndex;

	private enum HumanAnimState
	{
		Idle,
		Walk,
	}

	void Start()
	{
		// SetWalk only acts when isRagdoll is true, so this must be set before initRagdoll or the
		// animated state is never applied.
		isRagdoll = true;
		initRagdoll();
	}

	void initRagdoll()
	{
		ragdollColliders = ragdollRoot.GetComponentsInChildren<Collider>();
		ragdollRigids = ragdollRoot.GetComponentsInChildren<Rigidbody>();

		ragdollLocalPoss = new Vector3[ragdollRigids.Length];

		for( int i = 0 ; i < ragdollRigids.Length ; i++)
		{
			ragdollLocalPoss[i] = ragdollRigids[i].transform.localPosition;
		}

		SetWalk();
	}

	void SetWalk()
	{
		if( ! isRagdoll ) return;

		isRagdoll = false;
		
		animator.enabled = true;

		walkingCollider.enabled = true;

		RagdollColliderActive(false);
	}

	private void SetRagdoll()
	{
		if (isRagdoll) return;

		isRagdoll = true;
		

		animator.enabled = false;

		walkingCollider.enabled = false;

		RagdollColliderActive( true);
	}

	/// <summary>
	/// For ragdoll, colliders are enabled and bodies made non-kinematic; walking does the reverse.
	/// Velocities are zeroed either way so no old motion carries over.
	/// </summary>
	private void RagdollColliderActive(bool isActive)
	{
		foreach(var col in ragdollColliders)
		{
			col.enabled = isActive;
		}

		foreach(var rigid in ragdollRigids)
		{
			rigid.velocity = Vector3.zero;
			rigid.angularVelocity = Vector3.zero;
			rigid.isKinematic = ! isActive;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.attachedRigidbody == null)
		{
			return;
		}

		// Any rigidbody with nonzero speed counts, whatever its mass or source.
		if( other.attachedRigidbody.velocity.magnitude > 0f)
		{
			SetRagdoll();
		}
	}

	public void SetHumanType(HumanSpawnData _spawnData)
	{
		spawnData = _spawnData;
		type = spawnData.SpawnHumanType;
	}

	void Update()
	{
		if (isRagdoll) return;
		updateAnim();
	}

	void updateAnim()
	{
		switch (type)
		{
			case HumanType.Stand :break;
			case HumanType.Walk :updateWalkAnim();break;
		}
	}

	void initWalkAnimation()
	{
		nextWalkStateChangeTime = Time.time + walkIdleTime;
		animState = HumanAnimState.Idle;
		walkPositionIndex = 0;
	}

	void updateWalkAnim()
	{
		switch( animState)
		{
			case HumanAnimState.Idle:
				if(Time.time >= nextWalkStateChangeTime)
				{
					animState = HumanAnimState.Walk;
					// Advances the index and wraps around the point list; for example, with 3
					// points, index 2 becomes 0. MovePosDatas must not be empty here.
					walkPositionIndex = (walkPositionIndex + 1) % spawnData.MovePosDatas.Length;

					var nextPos = spawnData.MovePosDatas[walkPositionIndex].transform.position;
					var sa = nextPos - transform.position;
					// Yaw comes from the horizontal offset, measured from +Z toward +X, so the
					// human turns to face the next point.
					float rot = Mathf.Atan2(sa.x, sa.z) * Mathf.Rad2Deg;
					transform.eulerAngles = new Vector3(0f, rot, 0f);


					animator.SetInteger("IdleOrWalk", 0);
				}
				break;
			case HumanAnimState.Walk:
				var target = spawnData.MovePosDatas[walkPositionIndex].transform.position;

				var dir = target - transform.position;
				transform.position += dir.normalized * walkSpeed * Time.deltaTime;

				if ((transform.position - target).magnitude <= 0.3f)
				{
					animState = HumanAnimState.Idle;
					nextWalkStateChangeTime = Time.time + walkIdleTime;
					
					// The integer overload of Range excludes its upper bound, so an idle value
					// from 1 to 4 is picked.
					int randomIdle = UnityEngine.Random.Range(1, 5);
					animator.SetInteger("IdleOrWalk", randomIdle);
				}
				break;
		}
	}

	private void updateWalkState()
	{
		switch( animState)
		{
		    case HumanAnimState.Idle: break;
		    case HumanAnimState.Walk: break;
		}
	}

}
