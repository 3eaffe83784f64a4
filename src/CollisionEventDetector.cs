using UnityEngine;

/// <summary>
/// Sounds a hard hit at the first collision of a stage prop after each reset.
/// </summary>
public class CollisionEventDetector : MonoBehaviour
{
    bool isHit;

    public void OnReset()
    {
        isHit = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        // The ground the prop rests on is not a hit.
        if (isHit || collision.gameObject.tag == "StageObject_Soil")
        {
            return;
        }
        isHit = true;
        SingletonMonoBehaviour<SoundEffect3DMgr>.Instance.SetSound(Sound3DType.HardHit, transform.position);
    }
}
