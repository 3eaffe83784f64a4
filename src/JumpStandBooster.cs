/*
 * When a Wheel-layer collider enters, boosts the current player along this object's forward axis
 * with the last flag true; the red gizmo line shows that axis.
 */
using UnityEngine;

public class JumpStandBooster : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Wheel"))
        {
            SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer().SetBooster(transform.forward, gameObject, true);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawLine(transform.position, transform.position + transform.forward * 2f);
    }
}
