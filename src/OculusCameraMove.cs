/*
 * Each frame moves this object onto the target's position and takes the target's yaw while keeping
 * its own pitch and roll. With the offset fixed at zero it sits exactly on the target. SetTarget
 * must be called before the first Update, which reads Target without a check.
 */
using UnityEngine;

public class OculusCameraMove : MonoBehaviour {

	private Transform	Target;
	private Vector3 OffSet = new Vector3(0,0,0);
	public Vector3 Rotation = Vector3.zero;

	//----- 更新処理 -----------------------------------------------
	void Update () {
		Move();
	}

	//----- 移動処理 -----------------------------------------------
	private void Move()
	{
		transform.position = Target.position + OffSet;
		
		Rotation = new Vector3(transform.rotation.eulerAngles.x, Target.rotation.eulerAngles.y,transform.rotation.eulerAngles.z);
		transform.rotation = Quaternion.Euler ( Rotation);
	}

	//----- ターゲット設定 -----------------------------------------
	public void SetTarget(Transform _target)
	{
		Target = _target;
	}

	//----- ターゲット取得 -----------------------------------------
	public Transform GetTarget()
	{
		return Target;
	}
}
