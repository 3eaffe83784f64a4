/*
 * Drives a physics bike with a ragdoll rider jointed to it. Init prepares the rigidbody, sounds
 * and drift state; SetPlayerHuman and SetPlayerParams supply the rider and tuning; InitInGame
 * releases the body to physics. Each FixedUpdate while the game is InGame reads input to push the
 * bike forward, roll and yaw it, stabilize it, start or stop drifts and damp side slip, then
 * tracks jumps. Boost pads, collisions and camera code reach in through public methods. The round
 * ends after 3 seconds with no step in which both rider and bike moved at least 0.02 units, or
 * after 3 seconds with the rider out of reach.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Minimum local forward speed, in units per second, before a drift may start.
	/// </summary>
	private const float	DriftStartableSpeed = 4.0f;
	/// <summary>
	/// Smoke emission is capped at 80; per second it rises by 50 while drifting and falls by 80
	/// otherwise.
	/// </summary>
	private const float	DriftSmokeEmissionRateMax = 80.0f;
	private const float	DriftSmokeEmissionRateAdd = 50.0f;
	private const float	DriftSmokeEmissionRateSub = 80.0f;
    /// <summary>
    /// Pedals are pushed to this local x offset, negative on the left and positive on the right,
    /// while drifting.
    /// </summary>
    private const float DriftingPedalPosX = 0.3f;
	private const float DriftEndSlipLerpTime = 2.2f;	//ドリフトのスリップが収まるまでの時間
	private const float	DriftEndStabilizeTime = 1.0f;	//ドリフト終了後の、安定化の持続時間

	/// <summary>
	/// Acceleration magnitude applied once along the boost direction when a boost fires.
	/// </summary>
	private const float boostPower = 1500;
	/// <summary>
	/// While boosting, the rider's grip break limits are multiplied by 8 for 4 seconds, and the
	/// push waits 0.1 seconds.
	/// </summary>
	protected const float boostHandGripMod = 8;	//_param_setting
	private const float boostHandGripDuration = 4;	//_param_setting
	private const float boostStartDelay = 0.1f;	//_param_setting

	/// <summary>
	/// Stall and out-of-control limit in seconds, and the per-step distance below which a body
	/// counts as still.
	/// </summary>
	private const float gameEndConfirmTime = 3.0f;
	private const float gameEndConfirmMag = 0.02f;
	/// <summary>
	/// The rider counts as on the bike while its body is within 3 units of the bike's origin.
	/// </summary>
	private const float BikeControllableMag = 3.0f;

	/// <summary>
	/// Minimum gap in seconds between two hard-hit sounds.
	/// </summary>
	private const float HitSoundInterval = 0.4f;

	/// <summary>
	/// A jump begins once the bike is off the ground and 0.5 above the ground top, and is scored
	/// only if it covers at least 1 unit horizontally.
	/// </summary>
	private const float jumpAllowPosY = 0.5f;
	private const float jumpAllowDistance = 1.0f;

	protected Rigidbody	rigid;
	private GameObject humanBody;
	protected PlayerHuman	playerHuman;

	private LayerMask WheelLayerMask;
	[SerializeField] private SphereCollider RearWheel;	//物理的な後輪

	[SerializeField] protected GameObject	frondWheelModel;
	[SerializeField] protected GameObject	rearWheelModel;
	[SerializeField] protected bool IsWheelSpinReverse = false;

	[SerializeField] private PlayerSpark	leftPedal;
	[SerializeField] private PlayerSpark	rightPedal;
	private Vector3 leftPedalStartPos;
	private Vector3 rightPedalStartPos;
	private bool	isDrifting;
	private float	driftEndTime;
	[SerializeField] private PlayerSkidSpawner	skidSpawner;
	[SerializeField] private ParticleSystem rearWheelSlipSmoke;

	/// <summary>
	/// Velocities captured at the start of each physics step so SetDriftImpact can put them back.
	/// </summary>
	private Vector3	lastFrameVelocity;
	private Vector3 lastFrameAngularVelocity;

	[SerializeField] private Transform	NormalCameraPos;
	[SerializeField] private Transform	OculusCameraPos;
	[SerializeField] private GameObject OculusEyeBase;

	[SerializeField] private AudioSource	bikeAudio;
	[SerializeField] private AudioClip	bikeIdleClip;
	[SerializeField] private AudioClip	bikeDriveClip;

	private bool	gameIsEnd;

	protected bool isGatyaMode = false;
	private float currentStabilizeRatio;

	protected PlayerParam playerParam = new PlayerParam {};
	protected HumanParam humanParam = new HumanParam {};

	/// <summary>
	/// Fixed roll acceleration for a steering key, to which the rider's sidePower times the lean is
	/// added.
	/// </summary>
	private float sidePowerBase = 140.0f;
	/// <summary>
	/// Boost state: the push fires once at boostStartTime, grip returns to normal at
	/// nextBoostEndTime, and the source object blocks repeat triggers until then.
	/// </summary>
	private float nextBoostEndTime;
	private float boostStartTime;
	private Vector3 boostDirection;
	private bool isBoosting;
	private bool isBoostStarted;
	[SerializeField] private ParticleSystem[] boostEffects;
	private GameObject lastBoostSourceObj = null;
	private bool lastBoostSourceIsJump = false;

	/// <summary>
	/// Tags on the other collider that never produce sparks.
	/// </summary>
	private string[] SparkIgnoreTag = {"PlayerBody"};

	/// <summary>
	/// End-of-round tracking: previous-step positions of rider and bike, the last time both moved,
	/// and seconds spent out of control.
	/// </summary>
	private float lastMovedTime;
	private Vector3 humanBodyLastPos;
	private Vector3 bikeLastPos;
	private float bikeUncontrollableTimeCnt;

	/// <summary>
	/// Per-step cache so isGrounded runs one overlap query per Time.time value.
	/// </summary>
	private float lastIsGroundCheckTime;
	private bool lastIsGroundCheckResult;

	private float nextAllowedHitSoundTime;

	private bool isCurrentJump;
	private Vector3 jumpStartPos;

	//=============================================================
	public virtual void Init (GameObject human)
	{
		// Ground checks only hit colliders on the Default layer.
		WheelLayerMask = 1 << LayerMask.NameToLayer("Default");
		// The rigidbody is fetched here, so Init must run before SetPlayerParams, which scales its
		// mass.
		rigid = GetComponent<Rigidbody> ();
		// The bike stays kinematic until InitInGame so physics cannot move it during setup and the
		// opening.
		rigid.isKinematic = true;

		if(rearWheelSlipSmoke)
		{
			rearWheelSlipSmoke.emissionRate = 0;
		}

		SetHumanBody (human);
		initParamData ();
		initDriftData ();
		setBikeIdleSound ();
		initJumpData ();

		isGatyaMode = false;
	}

	//=============================================================
	public void InitGatya ()
	{
		// Gatya mode makes FixedUpdate skip all physics, input and effects.
		isGatyaMode = true;
		if(rearWheelSlipSmoke)
		{
			rearWheelSlipSmoke.emissionRate = 0;
		}
	}

	//=============================================================
	public void InitOpening ()
	{
		// The rider's grip becomes infinite, so the hand joints cannot break during the opening,
		// and the drive clip starts.
		playerHuman.InitOpening ();
		setBikeDriveSound ();
	}

	//=============================================================
	public void EndOpening ()
	{
		// Restores grip from the rider's stored parameters, so SetPlayerParams must have run
		// first.
		playerHuman.EndOpening ();
	}

	//=============================================================
	public virtual void InitInGame ()
	{
		// Hands the bike to physics and resets end-of-round tracking from the current positions.
		rigid.isKinematic = false;
		gameIsEnd = false;
		initCheckEnd ();
	}

	//-------------------------------------------------------------
	public virtual void OnEndInGame ()
	{
		// Ending the drift here puts the pedals back and ends the skid trail before the sound
		// stops.
		if (isDrifting)
		{
			onEndDrift ();
		}
		stopBikeSound ();
	}

	//=============================================================
	public virtual void OnPause ()
	{
		stopBikeSound ();
	}

	//=============================================================
	public virtual void OnEndPause ()
	{
		setBikeDriveSound ();
	}

	//=============================================================
	public void SetHumanBody (GameObject human)
	{
		// The first Rigidbody under the rider is the body whose distance and movement the control,
		// speed and end checks measure.
		humanBody = human.GetComponentInChildren<Rigidbody> ().gameObject;
	}

	//=============================================================
	public void SetPlayerHuman (PlayerHuman _playerHuman)
	{
		playerHuman = _playerHuman;
	}

	//=============================================================
	protected virtual void Update () {}
	protected virtual void FixedUpdate ()
	{
		if (isGatyaMode)
		{
			return;
		}

		// Taken each step, also outside InGame, before this step's forces are added.
		lastFrameVelocity = rigid.velocity;
		lastFrameAngularVelocity = rigid.angularVelocity;
		updateTireModel ();
		updateBooster ();

		// Wheel visuals and boosts keep running outside InGame; everything below needs InGame.
		if (GameMgr.Instance.state != GameState.InGame)
		{
			return;
		}

		// Both read the previous step's stored positions, so they must run before checkEnd
		// overwrites them.
		updateBikeDriveSound ();
		updatePlayerSpeed ();
		checkEnd ();

		// Steering, drift and slip handling happen only with the rear wheel on the ground; in the
		// air any drift ends.
		if (isGrounded ())
		{
			//	Move
			Vector3 force = Vector3.zero;
			Vector3 torque = Vector3.zero;

			bool driftKey = InputMgr.Instance.GetKey (InputKey.Drift);
			bool leftKey = InputMgr.Instance.GetKey (InputKey.Left);
			bool rightKey = InputMgr.Instance.GetKey (InputKey.Right);

			//	Forward Power
			force.z = calcForwardPower ();

			//	Tilt Torque
			if (IsBikeControllable ())
			{
				// Steering sets roll torque to the fixed base plus sidePower times the lean, e.g.
				// lean 10 with sidePower 2 and the left key gives 140 + 20 = 160; holding both
				// keys leaves the right key's value.
				float tilt = getTilt ();
				if(leftKey)
				{
					// Mathf.Clamp(tilt, 0, tilt) gives a lower bound above the upper bound when
					// tilt is negative; the result is then tilt for either sign.
					tilt = Mathf.Clamp(tilt, 0, tilt);
					torque.z = sidePowerBase + humanParam.sidePower * tilt;
				}

				if (rightKey)
				{
					// Mathf.Clamp(tilt, tilt, 0) returns tilt when tilt <= 0 and 0 when tilt is
					// positive.
					tilt = Mathf.Clamp(tilt, tilt, 0);
					torque.z = -sidePowerBase + humanParam.sidePower * tilt;
				}
			}
			else
			{
				// With the rider off the bike, steering is ignored and any drift ends.
				if (isDrifting)
				{
					onEndDrift ();
				}
			}
			// Yaw is set from the current lean whether or not the rider is in control.
			torque = getTiltTorque (torque);

			//	Stabilize
			if (IsBikeControllable ())
			{
				// Stabilizing runs after steering and adds to its roll torque.
				torque = getStabilizeTorque (torque, leftKey, rightKey);
			}

			// Both use ForceMode.Acceleration in local axes, so the mass scaling from initWeight
			// does not weaken them.
			rigid.AddRelativeForce (force, ForceMode.Acceleration);
			rigid.AddRelativeTorque (torque, ForceMode.Acceleration);

			//	Drift
			if (driftKey)
			{
				// A drift starts only while the key is held, the bike is controllable and forward
				// speed is at least 4; releasing the key ends it.
				if (!isDrifting && canStartDrift ())
				{
					onStartDrift ();
				}
			}
			else
			{
				if (isDrifting)
				{
					onEndDrift ();
				}
			}

			//	Side Slip
			if (!isDrifting)
			{
				// Outside a drift the local sideways velocity is divided by calcSideSlipMod each
				// step, so grip comes back gradually after a drift ends.
				Vector3 velocity = rigid.velocity;
				Vector3 local	= transform.InverseTransformVector (velocity);
				local.x /= calcSideSlipMod ();
				velocity = transform.TransformVector (local);
				rigid.velocity = velocity;
			}
			else
			{
				//	反対方向へのドリフトせん回転を抑える
				Vector3 counterTorque = new Vector3(-40, 0, 0);
				rigid.AddRelativeTorque(counterTorque, ForceMode.Acceleration);
			}
		}
		else
		{
			if (isDrifting)
			{
				onEndDrift();	//_param_setting
			}
		}
		// Jump tracking runs every InGame step, grounded or not.
		updateJump ();
	}

	//=============================================================
	private float calcForwardPower ()
	{
		float forwardSpeed = getRelativeVelocity ().z;
		float basePower = playerParam.forwardPower;
		float maxSpeed = playerParam.maxSpeed;
		float invMaxSpeed = 1.0f / maxSpeed;
		// Full forwardPower up to maxSpeed, then it falls off inversely: with maxSpeed 10 and
		// forwardPower 20, forward speed 15 gives 20 / 1.5 = 13.3; slow or reverse speeds clamp
		// the divisor to 1.
		return basePower / Mathf.Clamp (forwardSpeed * invMaxSpeed, 1, 100);
	}

	//=============================================================
	private Vector3 getTiltTorque (Vector3 currentTorque)
	{
		float tilt = getTilt ();
		// Beyond 60 degrees of lean either way the yaw component is left as passed in, which from
		// FixedUpdate is 0. Example: lean 20 with tiltTorque 2 gives y = 40.
		if (tilt <= 60 && tilt >= -60)
		{
			currentTorque.y = tilt * playerParam.tiltTorque;
		}
		return currentTorque;
	}

	//=============================================================
	private float getTilt ()
	{
		// Turns the 0 to 360 roll angle into a signed lean with the sign flipped: 30 gives -30,
		// 330 gives 30, and exactly 0 or 180 give 0.
		float eul = transform.eulerAngles.z;
		float	tilt = 0.0f;
		if (eul > 0 && eul < 180)
		{
			tilt = -eul;
		}
		else if (eul < 360 && eul > 180)
		{
			tilt = -(eul - 360);
		}

		return tilt;
	}

	//=============================================================
	private float calcSideSlipMod ()
	{
		// Seconds since the drift ended as a fraction of 2.2: the divisor rises from 1 right after
		// a drift to 2 after 2.2 seconds, e.g. 1.1 seconds gives 1.5. With driftEndTime starting
		// at 0 it is 2 from 2.2 seconds of game time on.
		float time = (Time.time - this.driftEndTime) / DriftEndSlipLerpTime;
		float mod = Mathf.Lerp (1, 2, time);
		mod = Mathf.Clamp (mod, 1, 2);
		return mod;
	}

	//=============================================================
	protected Vector3 getStabilizeTorque (Vector3 currentTorque, bool leftKey, bool rightKey)
	{
		float tilt = getTilt ();

		//Set currentStabilizeRatio
		updateStabilizeRatio (leftKey||rightKey);

		// Adds roll torque proportional to the lean, opposing it when stabilizerTorque is
		// positive, scaled by the ratio chosen in updateStabilizeRatio.
		currentTorque.z += tilt * humanParam.stabilizerTorque * currentStabilizeRatio;
		return currentTorque;
	}

	//=============================================================
	private void updateStabilizeRatio (bool leftOrRightKey)
	{
		// Drifting with no steering key weakens stabilizing to 0.3 so the bike can stay leaned;
		// for one second after a drift ends it ramps from 0.5 to 1.5, e.g. 0.5 seconds after gives
		// 1.0; otherwise it is 0.5.
		if (!leftOrRightKey && isDrifting)
		{
			currentStabilizeRatio = 0.3f;
		}
		else if (Time.time <= driftEndTime + DriftEndStabilizeTime)
		{
			float time = (Time.time - driftEndTime) / DriftEndStabilizeTime;
			currentStabilizeRatio = 0.5f + 1.0f * time;
		}
		else
		{
			currentStabilizeRatio = 0.5f;
		}
	}

	#region Drift
	//=============================================================
	private void initDriftData ()
	{
		// Rest positions are kept so onEndDrift can return the pedals.
		isDrifting = false;
		if (leftPedal)
		{
			leftPedalStartPos = leftPedal.transform.localPosition;
		}
		if (rightPedal)
		{
			rightPedalStartPos = rightPedal.transform.localPosition;
		}
		// Starting at 0 puts the first second of game time inside the post-drift stabilize ramp.
		driftEndTime = 0;
	}

	//=============================================================
	protected virtual bool canStartDrift ()
	{
		// Only local forward speed counts, so reversing or sideways speed never allows a drift.
		if (DriftStartableSpeed <= getRelativeVelocity ().z)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	//=============================================================
	private void onStartDrift ()
	{
		// No restart while already drifting, and no drift with the rider off the bike.
		if (isDrifting || !IsBikeControllable())
		{
			return;
		}

		// The drift flag is set even without pedals; pedal moves, the skid trail and the drift
		// achievement need both pedals assigned.
		isDrifting = true;
		if (leftPedal && rightPedal)
		{
			Vector3 lPos = leftPedal.transform.localPosition;
			lPos.x = -DriftingPedalPosX;
			leftPedal.transform.localPosition = lPos;

			Vector3 rPos = rightPedal.transform.localPosition;
			rPos.x = DriftingPedalPosX;
			rightPedal.transform.localPosition = rPos;

			if (skidSpawner)
			{
				skidSpawner.StartSkid ();
			}

			AchieveMgr.Instance.SetAchieveCnt (AchieveType.DRIFT_CNT, 1);
		}
	}

	//=============================================================
	private void onEndDrift ()
	{
		if (!isDrifting)
		{
			return;
		}

		// driftEndTime, which drives the slip and stabilize ramps, is stamped only when both
		// pedals are assigned.
		isDrifting = false;
		if (leftPedal && rightPedal)
		{
			leftPedal.transform.localPosition = leftPedalStartPos;
			rightPedal.transform.localPosition = rightPedalStartPos;

			driftEndTime = Time.time;

			if (skidSpawner)
			{
				skidSpawner.EndSkid();
			}
		}
	}
	#endregion

	//=============================================================
	protected Vector3 getRelativeVelocity ()
	{
		// Velocity in the bike's local axes; z is forward speed.
		Vector3 velocity = rigid.velocity;
		return transform.InverseTransformVector (velocity);
	}

	//=============================================================
	public bool IsDrifting ()
	{
		return isDrifting;
	}

	//=============================================================
	public void SetDriftImpact ()
	{
		// Overwrites the current velocities with those captured at the start of the latest
		// FixedUpdate, discarding any change since, such as a collision response.
		rigid.velocity = lastFrameVelocity;
		rigid.angularVelocity = lastFrameAngularVelocity;
	}

	//=============================================================
	public void SetBooster (Vector3 direction, GameObject boostSourceObj, bool jumpBoost = false)
	{
		// A source is ignored while it is still the active boost; updateBooster clears it when the
		// 4-second boost ends, so the same pad can trigger again afterwards.
		if (lastBoostSourceObj == boostSourceObj)
		{
			return;
		}

		if (jumpBoost)
		{
			// A jump boost while an earlier jump boost is still active counts as a double jump;
			// facing against the source counts as a back jump.
			checkDoubleJump();
			checkBackJump(boostSourceObj, false);
		}

		// A non-jump boost is refused when the bike faces against its source.
		if (!jumpBoost && checkBackJump(boostSourceObj, true))
		{
			return;
		}

		lastBoostSourceObj = boostSourceObj;
		lastBoostSourceIsJump = jumpBoost;

		// Grip rises eightfold now; updateBooster fires the push after 0.1 seconds and restores
		// grip after 4.
		playerHuman.SetHandGrip (humanParam.handGripForce * boostHandGripMod, humanParam.handGripTorque * boostHandGripMod);
		boostDirection = direction;
		nextBoostEndTime = Time.time + boostHandGripDuration;
		boostStartTime = Time.time + boostStartDelay;
		isBoostStarted = false;
		isBoosting = true;

		foreach(ParticleSystem ps in boostEffects)
		{
			ps.Play();
		}
	}

	//=============================================================
	private void updateBooster ()
	{
		if (isBoosting)
		{
			// The push is applied in one physics step only, as an acceleration of direction times
			// 1500.
			if (!isBoostStarted && Time.time >= boostStartTime)
			{
				isBoostStarted = true;
				rigid.AddForce (boostDirection * boostPower, ForceMode.Acceleration);
			}

			if (Time.time >= nextBoostEndTime)
			{
				// Grip returns to the rider's normal values and the source is released so it can
				// boost again.
				playerHuman.SetHandGrip (humanParam.handGripForce, humanParam.handGripTorque);
				isBoosting = false;
				lastBoostSourceObj = null;
			}
		}
	}

	//=============================================================
	private void checkDoubleJump ()
	{
		// Counts only while the earlier boost's grip window is open and that boost came from a
		// jump.
		if (Time.time <= nextBoostEndTime && lastBoostSourceIsJump)
		{
			AchieveMgr.Instance.SetAchieveCnt(AchieveType.JUMP_DOUBLE, 1);
		}
	}

	//=============================================================
	private bool checkBackJump (GameObject boostSourceObj, bool checkOnly = false)
	{
		Vector3 bikeForward = rigid.transform.forward;
		Vector3 boosterForward = boostSourceObj.transform.forward;
		Vector3 calc = bikeForward + boosterForward;
		// Takes the largest axis component of the sum of the two forward unit vectors: same
		// direction along z gives 2, not a back jump; opposite gives 0 and a right angle along the
		// axes gives 1, both counted as back.
		float length = Mathf.Max (Mathf.Abs(calc.x), Mathf.Abs(calc.y), Mathf.Abs(calc.z));

		if (length <= 1.0f && !checkOnly)
		{
			AchieveMgr.Instance.SetAchieveCnt(AchieveType.JUMP_BACK, 1);
		}
		return length <= 1.0f;
	}


	//=============================================================
	protected virtual void updateTireModel ()
	{
		Vector3 velo = getRelativeVelocity ();
		if (frondWheelModel)
		{
			// The front wheel turns by twice the local forward speed in degrees each physics step;
			// the flag reverses the direction.
			frondWheelModel.transform.Rotate (Vector3.right, -velo.z * 2.0f * (IsWheelSpinReverse ? -1 : 1));
		}
		if (rearWheelModel)
		{
			rearWheelModel.transform.Rotate (Vector3.right, -117.37f * (IsWheelSpinReverse ? -1 : 1));
		}

		updateDriftRearWheelSmoke ();
	}

	//=============================================================
	protected void updateDriftRearWheelSmoke ()
	{
		if(rearWheelSlipSmoke)
		{
			float rate = rearWheelSlipSmoke.emissionRate;

			// Example: from 0, one second of drifting gives 50, and 1.6 seconds reach the cap of
			// 80; the rate never goes below 0.
			rate += isDrifting ? Time.deltaTime * DriftSmokeEmissionRateAdd : -Time.deltaTime * DriftSmokeEmissionRateSub;
			rearWheelSlipSmoke.emissionRate = Mathf.Clamp (rate, 0, DriftSmokeEmissionRateMax);
		}
	}

	#region EndInGame
	//=============================================================
	private void initCheckEnd ()
	{
		// Baseline positions for checkEnd, so the first step compares against where the bodies
		// start instead of the default zero vector.
		humanBodyLastPos = humanBody.transform.position;
		bikeLastPos = transform.position;
		lastMovedTime = Time.time;
	}

	//=============================================================
	private void checkEnd ()
	{
		// Once the round has ended the check stays off until InitInGame resets the flag.
		if (gameIsEnd)
		{
			return;
		}

		if (!IsBikeControllable())
		{
			// Counts continuous seconds with the rider over 3 units away; any controllable step
			// resets it.
			bikeUncontrollableTimeCnt += Time.deltaTime;
		}
		else
		{
			bikeUncontrollableTimeCnt = 0;
		}

		Vector3 humanPosDis = humanBodyLastPos - humanBody.transform.position;
		Vector3 bikePosDis = bikeLastPos - transform.position;

		// These become the previous-step positions used by the speed getters and the drive sound
		// on the next step.
		humanBodyLastPos = humanBody.transform.position;
		bikeLastPos = transform.position;

		if (humanPosDis.magnitude < gameEndConfirmMag || bikePosDis.magnitude < gameEndConfirmMag)
		{
		}
		else
		{
			// lastMovedTime is refreshed only when both rider and bike moved at least 0.02 this
			// step.
			lastMovedTime = Time.time;
		}

		float time = Time.time - lastMovedTime;
		// Three seconds without such a step, or three seconds out of control, ends the round once.
		if(gameEndConfirmTime <= time || gameEndConfirmTime <= bikeUncontrollableTimeCnt)
		{
			endInGame ();
			gameIsEnd = true;
		}
	}

	//=============================================================
	private void endInGame ()
	{
		GameMgr.Instance.OnInitResult ();
	}
	#endregion

	//=============================================================
	public bool IsBikeControllable ()
	{
		// Distance from the bike's origin to the rider's body; at or below 3 units the rider
		// counts as on the bike.
		Vector3 dis =  transform.position - humanBody.transform.position;
		return BikeControllableMag >= dis.magnitude;
	}

	#region OUTSIDE REFERENCE
	//=============================================================
	protected bool isGrounded ()
	{
		// FixedUpdate and updateJump both call this in the same step and share one overlap query.
		if (lastIsGroundCheckTime != Time.time)
		{
			// The radius is padded by 0.1 so the wheel counts as grounded slightly above the
			// surface.
			Collider[] outList = Physics.OverlapSphere (RearWheel.transform.position, RearWheel.radius + 0.1f, WheelLayerMask.value);
			lastIsGroundCheckResult = outList.Length > 0;

			lastIsGroundCheckTime = Time.time;
		}
		return lastIsGroundCheckResult;
	}

	//=============================================================
	private void updatePlayerSpeed ()
	{
		float speed = GetPlayerSpeed();	//_param_setting	Dont Modifyall playerVelocity
		GUIManagerEx.Instance.GetPanel<GamePanel>().SetSpeed(speed);
	}

	//=============================================================
	public float GetPlayerSpeed ()
	{
		Vector3 dis = humanBodyLastPos - humanBody.transform.position;
		// Distance moved since the previous step divided by the step time; inside FixedUpdate
		// deltaTime is the fixed step, e.g. 0.1 units in 0.02 seconds gives 5.
		float length = Vector3.Distance (Vector3.zero, dis);
		float speed = length / Time.deltaTime;
		return speed;
	}

	//=============================================================
	public float GetBikeSpeed ()
	{
		// Same as GetPlayerSpeed but for the bike, using the position checkEnd stores each InGame
		// step.
		Vector3 dis = bikeLastPos - rigid.transform.position;
		float length = Vector3.Distance (Vector3.zero, dis);
		float speed = length / Time.deltaTime;
		return speed;
	}

	//=============================================================
	public Transform GetCameraPosition (PlayerCameraType cameraType)
	{
		// Unknown types log an error and return null.
		Transform retTransform = null;

		switch (cameraType)
		{
		case PlayerCameraType.Normal : retTransform = NormalCameraPos; break;
		case PlayerCameraType.Oculus : retTransform = OculusCameraPos; break;
		default : Debug.LogError("Unknown CameraType"); break;
		}

		return retTransform;
	}

	//=============================================================
	public Transform GetBodyTransform ()
	{
		return humanBody.transform;
	}

	//=============================================================
	public GameObject GetOculusEyeBase ()
	{
		return OculusEyeBase;
	}

	//=============================================================
	public Rigidbody GetRigidbody ()
	{
		return rigid;
	}
	#endregion

	#region Param
	//=============================================================
	private void initParamData ()
	{
	}

	//=============================================================
	public void SetPlayerParams (PlayerParam _param, HumanParam _humanParam)
	{
		playerParam = _param;
		humanParam = _humanParam;

		// Passes the rider tuning on, then scales both masses; playerHuman must be set and Init
		// must have run.
		playerHuman.SetParam (_humanParam);
		playerHuman.SetWeight (humanParam.playerWeight);
		initWeight ();
	}

	//=============================================================
	private void initWeight ()
	{
		float playerW = playerParam.bikeWeight;
		// Multiplies rather than sets the mass, so each call to SetPlayerParams compounds the
		// scaling.
		rigid.mass *= playerW;
	}
	#endregion	//Param


	#region Spark
	//=============================================================
	void OnCollisionEnter(Collision collision)
	{
		foreach (var hit in collision.contacts)
		{
			// Sparks come from this bike's colliders tagged SparkObject unless the other collider
			// has an ignored tag; any contact with an untagged collider requests a hard-hit sound.
			if (hit.thisCollider.tag == "SparkObject")
			{
				if (!checkIgnoreTag (hit.otherCollider.tag))
				{
					hit.thisCollider.GetComponent<PlayerSpark>().StartSpark(collision.relativeVelocity);
				}
			}
			if (hit.otherCollider.tag == "Untagged")
			{
				SetHitHardSound ();
			}
		}
	}

	//=============================================================
	void OnCollisionStay(Collision collision)
	{
		foreach (var hit in collision.contacts)
		{
			if (hit.thisCollider.tag == "SparkObject")
			{
				if (checkIgnoreTag (hit.otherCollider.tag))
				{
					continue;
				}
				hit.thisCollider.GetComponent<PlayerSpark>().UpdateSpark(collision.relativeVelocity);
			}
		}
	}

	//=============================================================
	void OnCollisionExit(Collision collision)
	{
		foreach (var hit in collision.contacts)
		{
			if (hit.thisCollider.tag == "SparkObject")
			{
				if (checkIgnoreTag (hit.otherCollider.tag))
				{
					continue;
				}
				hit.thisCollider.GetComponent<PlayerSpark>().StopSpark();
			}
		}
	}

	//=============================================================
	private bool checkIgnoreTag (string targetTag)
	{
		for (int i = 0; i < SparkIgnoreTag.Length; i++)
		{
			if (targetTag == SparkIgnoreTag[i])
			{
				return true;
			}
		}
		return false;
	}

	//=============================================================
	private void SetHitHardSound ()
	{
		// Limits hard-hit sounds to one per 0.4 seconds however many contacts arrive.
		if (Time.time > nextAllowedHitSoundTime)
		{
			nextAllowedHitSoundTime = Time.time + HitSoundInterval;
			SoundEffect3DMgr.Instance.SetSound (Sound3DType.HardHit, transform.position, null);
		}
	}
	#endregion

	#region BikeSound
	//=============================================================
	private void setBikeIdleSound ()
	{
		bikeAudio.clip = bikeIdleClip;
		bikeAudio.Play ();
		bikeAudio.pitch = 1.0f;
	}

	//=============================================================
	private void setBikeDriveSound ()
	{
		bikeAudio.clip = bikeDriveClip;
		bikeAudio.Play ();
	}

	//=============================================================
	private void updateBikeDriveSound ()
	{
		Vector3 dis = bikeLastPos - transform.position;
		float speed = dis.magnitude;
		// Pitch grows with the distance moved since the previous step, not per second, plus 0.2
		// while drifting: 0.1 units in a step gives 0.4, or 0.6 when drifting.
		bikeAudio.pitch = 0.3f + speed + (isDrifting ? 0.2f : 0.0f);
	}

	//=============================================================
	private void stopBikeSound ()
	{
		bikeAudio.Stop ();
	}
	#endregion


	#region Jump
	//=============================================================
	private void initJumpData ()
	{
		isCurrentJump = false;
		jumpStartPos = Vector3.zero;
	}

	//=============================================================
	private void updateJump ()
	{
		// Height is measured from the stage's ground top, not from the surface under the wheel.
		float groundYPos = StageMgr.Instance.GetGroundTopPosY ();
		bool isOnGround = isGrounded ();
		float posY = (rigid.transform.position.y - groundYPos);
		bool isPosHeight = posY >= jumpAllowPosY;

		// A jump starts when off the ground and at least 0.5 above the ground top, and ends as
		// soon as either condition fails.
		if (!isOnGround && isPosHeight)
		{
			if (!isCurrentJump)
			{
				isCurrentJump = true;
				onStartJump();
			}
		}
		else
		{
			if (isCurrentJump)
			{
				isCurrentJump = false;
				onEndJump();
			}
		}
	}

	//=============================================================
	private void onStartJump ()
	{
		jumpStartPos = rigid.transform.position;
	}

	//=============================================================
	private void onEndJump ()
	{
		Vector3 endPos = rigid.transform.position;
		// Only horizontal distance counts; a jump under 1 unit records no achievement.
		float distance = Vector3.Distance (new Vector3(endPos.x, 0, endPos.z), new Vector3(jumpStartPos.x, 0, jumpStartPos.z));
		Debug.Log ("jump distance " + distance);
		if (jumpAllowDistance <= distance)
		{
			AchieveMgr.Instance.SetAchieveCnt(AchieveType.JUMP_DISTANCE, distance);
			AchieveMgr.Instance.SetAchieveCnt(AchieveType.JUMP_CNT, 1);
		}
	}
	#endregion	//Jump
}
