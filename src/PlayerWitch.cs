/*
 * Lets a witch rider fly off once she has let go: while riding, each physics step checks whether
 * every hand joint is gone, and the first time that holds it tears down the ragdoll and turns the
 * body into one upright flying rigidbody. After that each step sets a steady local drift and slow
 * yaw spin. Init must run before flying starts, since it captures the component lists the teardown
 * uses.
 */
using UnityEngine;

public class PlayerWitch : PlayerHuman {
	
	// local param
	[SerializeField] private SphereCollider flyingCollider;

	[SerializeField] private Rigidbody flyingRigid;

	[SerializeField] private Animation anim;

	[SerializeField] private ParticleSystem flyingParticle;

	// local field
	private Rigidbody addedRigid;

	private Collider[] ragdollCollider;

	private Rigidbody[] ragdollRigids;

	private CharacterJoint[] ragdollJoint;

	private bool allHandRefused = false;

	protected override void Awake(){
		base.Awake();
		flyingCollider.enabled = false;
		flyingParticle.gameObject.SetActive(false);
	}

	public override void Init (Player bike)
	{
		base.Init(bike);
		initFlyingData();
	}
	
	// Update is called once per frame
	protected override void FixedUpdate () {
		base.FixedUpdate();
		if(!isRideOnBike) return;

		if(!allHandRefused){
			checkHandGrip();
		}else{
			// Set rather than added each step, so she moves at a steady 2 up and 5 forward in her
			// own frame and turns 0.3 rad/s about y.
			Vector3 power = new Vector3(0, 2, 5);
			power = addedRigid.transform.TransformDirection(power);
			addedRigid.velocity = power;
			addedRigid.angularVelocity = new Vector3(0, 0.3f, 0);
		}
	}

	// check all hand fixedjoint is null
	private void checkHandGrip(){
		if(allHandRefused) return;
		bool isMoreRefuseCheck = false; // hand remain
		foreach(FixedJoint fixedJ in handFixedJoints){
			if(fixedJ != null){
				isMoreRefuseCheck = true;
				break;
			}
		}
		// With empty joint arrays both loops find nothing and flying starts on the first riding
		// step.
		if(!isMoreRefuseCheck){
			foreach(HingeJoint hingeJ in handHingeJoints){
				if(hingeJ){
					isMoreRefuseCheck = true;
					break;
				}
			}
		}

		if(!isMoreRefuseCheck){
			OnAllHandRefused();
		}
	}

	private void OnAllHandRefused(){
		Debug.Log("All Hand Released");
		allHandRefused = true;
		startFlying();
	}

	private void initFlyingData(){
		flyingCollider.enabled = false;
		flyingParticle.gameObject.SetActive(false);
		// Component lists are taken here so startFlying can remove every ragdoll part.
		ragdollCollider = gameObject.GetComponentsInChildren<Collider>();
		// Taken before startFlying adds addedRigid, so the teardown never destroys it.
		ragdollRigids = gameObject.GetComponentsInChildren<Rigidbody>();
		ragdollJoint = gameObject.GetComponentsInChildren<CharacterJoint>();
	}

	private void startFlying(){
		foreach(Collider c in ragdollCollider){
			c.enabled= false;
		}
		foreach(CharacterJoint j in ragdollJoint){
			Destroy(j);
		}
		foreach(Rigidbody r in ragdollRigids){
			if(r != flyingRigid){
				Destroy(r);
			}
		}
		flyingRigid.isKinematic = true;
		flyingRigid.velocity = Vector3.zero; flyingRigid.angularVelocity = Vector3.zero;
		addedRigid = gameObject.AddComponent<Rigidbody>();
		addedRigid.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		MoveAnimBody();
		// The flying sphere is among the colliders switched off above, so it is enabled only after
		// that loop.
		flyingCollider.enabled = true;
		anim.CrossFade("fly", 2.0f);
		flyingParticle.gameObject.SetActive(true);
	}

	/// <summary>
	/// Moves the root to where the ragdoll body ended up, then recentres the body on it, keeping
	/// only the body's yaw.
	/// </summary>
	private void MoveAnimBody(){
		this.gameObject.transform.position = this.flyingRigid.transform.position;
		flyingRigid.transform.localPosition = Vector3.zero;
		Vector3 euler = this.gameObject.transform.eulerAngles;
		euler.y = flyingRigid.transform.eulerAngles.y;
		this.gameObject.transform.eulerAngles = euler;
	}

	public override void InitGatya(Rigidbody chair){
		base.InitGatya(chair);
		Vector3 pos = this.transform.localPosition;
		pos.y += 0.2f;
		this.transform.localPosition = pos;
	}
}
