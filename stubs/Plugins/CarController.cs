// Stand-in for Unity Standard Assets' CarController: Move sets its Rigidbody's speed and heading from the inputs.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        const float MaxSpeed = 15f, Acceleration = 10f, TurnSpeed = 60f;

        // footbrake and handbrake are not used: the caller passes its accel as footbrake and 0 as handbrake.
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            var body = GetComponent<Rigidbody>();
            var forward = transform.forward;
            float speed = Mathf.MoveTowards(Vector3.Dot(body.velocity, forward), Mathf.Clamp01(accel) * MaxSpeed, Acceleration * Time.fixedDeltaTime);
            body.velocity = forward * speed + Vector3.up * body.velocity.y;
            float turn = Mathf.Clamp(steering, -1f, 1f) * TurnSpeed * Time.fixedDeltaTime * speed / MaxSpeed;
            body.MoveRotation(Quaternion.Euler(0f, turn, 0f) * body.rotation);
        }
    }
}
