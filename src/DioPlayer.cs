using UnityEngine;

public class DioPlayer : Player {

	// Update is called once per frame
	protected override void updateTireModel () {
		Vector3 r = getRelativeVelocity ();
		// front wheel rotate
		if (frondWheelModel) {
			frondWheelModel.transform.Rotate(Vector3.up, -r.z * 2f * (IsWheelSpinReverse ? -1 : 1));
		}
		// rear wheel rotate
		if (rearWheelModel) {
			// The rear wheel turns a fixed amount each call, regardless of speed.
			rearWheelModel.transform.Rotate(Vector3.up, -117.37f * (IsWheelSpinReverse ? -1 : 1));
		}
		updateDriftRearWheelSmoke();
	}
}
