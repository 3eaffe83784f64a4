/*
 * Binds the rider's ragdoll to the bike and scores bomb-launched jumps. Init adds a fixed joint to
 * each object in one list and a hinge joint to each in the other, all connected to the bike's
 * rigidbody, and SetHandGrip sets their break limits, which is how grip strength is expressed.
 * SetBombPosition marks a nearby blast; while riding, each FixedUpdate watches the body's height
 * to catch a rise that starts inside the blast window and ends when the body drops back, then
 * records its distance by bomb type.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerHuman : MonoBehaviour
{
	/// <summary>
	/// A blast counts only within 4 units of the body, and a rise must begin within 1.7 seconds of
	/// it; the body must be over 1 unit above the ground top to count as airborne.
	/// </summary>
	private const float BombJumpAllowDistance = 4.0f;
	private const float BombJumpAllowTime = 1.7f;
	private enum BombType {
		NONE = 0,
		BARREL,
		GUS_TANK
	};
	private const float jumpAllowDistance = 1.0f;

	private Rigidbody	rigid;	//_param_setting

	protected List<FixedJoint>	handFixedJoints = new List<FixedJoint>();
	[SerializeField] private GameObject[] fixJointObjects;

	protected List<HingeJoint> handHingeJoints = new List<HingeJoint>();
	[SerializeField] private GameObject[] hingeJointObjects;
	protected bool isRideOnBike = true;
	public bool reverseSpawnOnGatya;

	private HumanParam param;

	private float lastBombTime;
	private bool isJump;
	private Vector3 bombJumpStartPos;
	private BombType currentBombType;

	//=============================================================
	protected virtual void Awake()
	{
	}

	//=============================================================
	protected virtual void Start ()
	{
	}

	public virtual void Init (Player bike)
	{
		initJoints (bike);
		initRigidbody();
		isRideOnBike = true;
		initBombJumpData ();
	}

	//=============================================================
	public void SetParam (HumanParam param)
	{
		this.param = param;
	}

	//=============================================================
	public void InitOpening ()
	{
		// Infinite break limits keep the hands on the bars during the opening.
		SetHandGrip(float.PositiveInfinity, float.PositiveInfinity);
	}

	//=============================================================
	public void EndOpening ()
	{
		SetHandGrip(param.handGripForce, param.handGripTorque);
	}

	//=============================================================
	protected virtual void FixedUpdate ()
	{
		if (isRideOnBike)
		{
			updateBombJump ();
		}
	}

	//=============================================================
	#region Joint
	private void initJoints(Player bike)
	{
		Rigidbody	bikeRigid = bike.GetRigidbody();

		foreach(GameObject obj in fixJointObjects)
		{
			FixedJoint joint = obj.AddComponent<FixedJoint>();
			joint.connectedBody = bikeRigid;
			// Each joint is kept in a list so SetHandGrip can change its limits later.
			handFixedJoints.Add (joint);
		}

		foreach(GameObject obj in hingeJointObjects)
		{
			HingeJoint joint = obj.AddComponent<HingeJoint>();
			joint.connectedBody = bikeRigid;
			handHingeJoints.Add (joint);
		}
	}

	//=============================================================
	public void SetHandGrip (float gripForce, float gripTorque)
	{
		// Zero or negative grip is ignored, and joints already destroyed by breaking are skipped.
		if (gripForce <= 0)
		{
			return;
		}
		foreach(FixedJoint joint in handFixedJoints)
		{
			if (joint)
			{
				joint.breakForce = gripForce;
				joint.breakTorque = gripTorque;
			}
		}

		foreach(HingeJoint joint in handHingeJoints)
		{
			if (joint)
			{
				joint.breakForce = gripForce;
				joint.breakTorque = gripTorque;
			}
		}
	}
	#endregion	//Joint

	//=============================================================
	public void SetWeight (float weightMod)
	{
		Rigidbody[] rigids = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody rigid in rigids)
		{
			// Multiplies every child rigidbody's mass, so repeated calls compound.
			rigid.mass *= weightMod;
		}
	}

	#region PlayerToBike
	//=============================================================
	private void initRigidbody ()
	{
		// The first Rigidbody under this object stands for the rider's body in the bomb jump
		// checks.
		rigid = gameObject.GetComponentInChildren<Rigidbody> ();
	}

	//=============================================================
	public Rigidbody GetRigidbody()
	{
		return rigid;
	}
	#endregion	//PlayerToBike


	//=============================================================
	public void SetBombPosition (Vector3 pos, bool isBarrel)
	{
		float dis = Vector3.Distance (rigid.transform.position, pos);
		// The type is taken from every blast, but the time only from one within 4 units.
		currentBombType = isBarrel ? BombType.BARREL : BombType.GUS_TANK;
		if (BombJumpAllowDistance > dis)
		{
			lastBombTime = Time.time;
		}
	}

	//=============================================================
	private void initBombJumpData ()
	{
		// Setting the time 1.7 seconds ahead leaves the window open for 3.4 seconds after Init,
		// with type NONE, so such a jump records no achievement.
		lastBombTime = Time.time + BombJumpAllowTime;
		isJump = false;
		currentBombType = BombType.NONE;
	}

	//=============================================================
	private void updateBombJump ()
	{
		if (rigid == null)
		{
			return;
		}
		float groundYPos = StageMgr.Instance.GetGroundTopPosY ();
		float posY = (rigid.transform.position.y - groundYPos);
		if (!isJump)
		{
			if (Time.time < lastBombTime + BombJumpAllowTime && jumpAllowDistance < posY)
			{
				isJump = true;
				onStartJump();
			}
		}
		else
		{
			if (jumpAllowDistance > posY)
			{
				isJump = false;
				onEndJump();
			}
		}
	}

	//=============================================================
	private void onStartJump ()
	{
		bombJumpStartPos = rigid.transform.position;
	}

	//=============================================================
	private void onEndJump ()
	{
		float distance = Vector3.Distance (bombJumpStartPos, rigid.transform.position);
		// Closes the window so a later rise starts a bomb jump only after a new blast.
		lastBombTime = Time.time - BombJumpAllowTime;
		Debug.Log ("bomb jumped " + distance);
		if (currentBombType == BombType.BARREL)
		{
			AchieveMgr.Instance.SetAchieveCnt(AchieveType.PUNCHED_BARREL_DISTANCE, distance);
		}
		else if (currentBombType == BombType.GUS_TANK)
		{
			AchieveMgr.Instance.SetAchieveCnt(AchieveType.PUNCHED_GUSTANK_DISTANCE, distance);
		}
	}

	//=============================================================
	public virtual void InitGatya (Rigidbody chair)
	{
		// Turns off bomb jump tracking and optionally turns the rider 180 degrees about the
		// vertical axis.
		isRideOnBike = false;
		if (reverseSpawnOnGatya)
		{
			Vector3 euler = transform.eulerAngles;
			euler.y += 180;
			transform.eulerAngles = euler;
		}
	}
}
