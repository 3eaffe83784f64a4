/*
 * Plays the opening scene by placing a car and three people along four named iTween paths at a
 * shared progress value. Start loads the paths. After that, updateOpening takes a progress from 0
 * to 1, moves every actor to that fraction of its path and turns each one to face along it.
 */
using UnityEngine;

public class Opening : MonoBehaviour 
{
	private Vector3[] carPath;
	private Vector3[] human1Path;
	private Vector3[] human2Path;
	private Vector3[] human3Path;

	[SerializeField]
	private Rigidbody car;

	[SerializeField]
	private GameObject human1;
	[SerializeField]
	private GameObject human2;
	[SerializeField]
	private GameObject human3;



	void Start()
	{
		carPath = iTweenPath.GetPath("OpeningCar");
		human1Path = iTweenPath.GetPath("OpeningHuman1");
		human2Path = iTweenPath.GetPath("OpeningHuman2");
		human3Path = iTweenPath.GetPath("OpeningHuman3");
	}

	public void updateOpening(float val)
	{
		updateCar(val);

		updateHuman( val, human1, human1Path);
		updateHuman( val, human2, human2Path);
		updateHuman( val, human3, human3Path);
	}

	private void updateCar(float val)
	{
		var targetPosition = iTween.PointOnPath(carPath, val);
		// The car moves through its rigidbody so physics sees the motion. The rotation below keeps
		// its current pitch and roll and sets only the yaw.
		car.MovePosition(targetPosition);

		// Heading uses a point 0.1 ahead; plus 180 degrees faces it forward. At the end the
		// clamp makes both points equal, so the heading is kept as it was.
		var next = Mathf.Clamp(val + 0.1f, 0f, 1f);
		if (next == val) return;
		var selfPos = iTween.PointOnPath(carPath, next);
		float rot = Mathf.Atan2(targetPosition.x - selfPos.x, targetPosition.z - selfPos.z) * Mathf.Rad2Deg + 180f;
		car.MoveRotation(Quaternion.Euler(
			new Vector3(car.transform.eulerAngles.x, rot, car.transform.eulerAngles.z)
		));
	}

	private void updateHuman(float val,GameObject human, Vector3[] path)
	{
		var targetPosition = iTween.PointOnPath(path, val);
		// People are placed directly by transform, and only their yaw is replaced, using the same
		// look-ahead as the car.
		human.transform.position = targetPosition;

		var next = Mathf.Clamp(val + 0.1f, 0f, 1f);
		if (next == val) return;
		var selfPos = iTween.PointOnPath(path, next);
		float rot = Mathf.Atan2(targetPosition.x - selfPos.x, targetPosition.z - selfPos.z) * Mathf.Rad2Deg + 180f;
		var euler = human.transform.eulerAngles;
		euler.y = rot;
		human.transform.eulerAngles = euler;
	}
}
