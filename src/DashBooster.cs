/*
 * When a collider on the Wheel layer enters, gives the current player a boost along this pad's
 * forward axis with the last flag false; a red gizmo line draws that axis.
 */
using UnityEngine;

public class DashBooster : StageObjectBase
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Wheel"))
        {
            SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer().SetBooster(transform.forward, gameObject, false);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawLine(transform.position, transform.position + transform.forward * 2f);
    }
}
