/*
 * Turns down every UI raycast on this object's graphic, so pointer events pass through it.
 */
using UnityEngine;

public class CanvasRaycastFilter : MonoBehaviour, ICanvasRaycastFilter {

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return false;
    }

}
