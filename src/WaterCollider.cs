/*
 * Gives any rigidbody entering the trigger an impulse of 10 along world forward and 30 up.
 */
using UnityEngine;

public class WaterCollider : MonoBehaviour
{
	float power = 10f;
	float upPower = 30f;

	void OnTriggerEnter(Collider other)
	{
		if(other.attachedRigidbody)
		{
			other.attachedRigidbody.AddForce(Vector3.forward * power + Vector3.up * upPower, ForceMode.Impulse);
		}
	}
}
