/*
 * Animates a drone body from the speed of a separately assigned bike: each frame its fans turn
 * about their local y axis at 211 degrees per second and its rear fan guard tilts back with speed.
 */
using UnityEngine;

public class DroneModel : MonoBehaviour {

	[SerializeField] private GameObject[] fanModels;

	[SerializeField] private GameObject rearFanGuard;

	[SerializeField] private Player playerBike;



	void Start () {
	
	}

	void Update () {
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
		float speed = playerBike.GetPlayerSpeed();
		// Speed 4 gives 12 degrees; 15 gives 45, clamped to 30. The lerp closes a tenth of the
		// remaining gap each frame.
		float ang = speed * 3f;
		ang = Mathf.Clamp(ang, 0, 30);
		Vector3 euler = this.rearFanGuard.transform.localEulerAngles;
		euler.x = Mathf.Lerp(euler.x, ang, 0.1f);
		this.rearFanGuard.transform.localEulerAngles = euler;
	}
}
