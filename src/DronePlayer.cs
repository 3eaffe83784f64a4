/*
 * Same fan spin and guard tilt as the standalone drone model, but run inside a Player subclass
 * from its own speed, after the base Update has run each frame; the physics step is left entirely
 * to the base class.
 */
using UnityEngine;

public class DronePlayer : Player {

	/*					local param						*/

	[SerializeField] private GameObject[] fanModels;

	[SerializeField] private GameObject rearFanGuard;

	/*					system function					*/

	protected override void Update(){
		base.Update();
		updateFanModel();
		updateGuardTilt();
	}

	private void updateFanModel(){
		foreach(GameObject fan in fanModels){
			Vector3 euler = fan.transform.localEulerAngles;
			euler.y += 211f * Time.deltaTime; // 歯車をかけて、回転数を減らす
			fan.transform.localEulerAngles = euler;
		}
	}

	private void updateGuardTilt(){
		float speed = GetPlayerSpeed();
		float ang = speed * 3f;
		ang = Mathf.Clamp(ang, 0, 30);
		Vector3 euler = this.rearFanGuard.transform.localEulerAngles;
		euler.x = Mathf.Lerp(euler.x, ang, 0.1f);
		this.rearFanGuard.transform.localEulerAngles = euler;
	}

	protected override void FixedUpdate()
	{		
		base.FixedUpdate();
	}
}
