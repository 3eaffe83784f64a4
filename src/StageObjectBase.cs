/*
 * Base for stage objects. It records the pose in Awake and restores it in Init, and it turns the
 * GameObject on in OnEnableOnNear and off in OnDisableOnFar.
 */
using UnityEngine;

public class StageObjectBase : MonoBehaviour
{
    protected Vector3 startPos;
    protected Quaternion startRot;

    protected virtual void Awake() {
        startPos = transform.position;
        startRot = transform.rotation;
    }

    public virtual void Init() {
        transform.position = startPos;
        transform.rotation = startRot;
    }

    public virtual void End() {
        
    }

    public virtual void OnEnableOnNear() {
        gameObject.SetActive(true);
    }

    public virtual void OnDisableOnFar() {
        gameObject.SetActive(false);
    }
}
