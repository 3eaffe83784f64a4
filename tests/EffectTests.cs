/*
 * Spawns an EffectBase through EffectMgr with a position, rotation and scale, then returns it with
 * RemoveEffect. The next SetEffect call must hand back the same object, active again, at the new
 * place.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    [Fact]
    public void AnEffectSpawnsFromThePoolAtThePlaceAndGoesBackWithRemoveEffect()
    {
        using (var w = new World())
        {
            EffectBase e = EffectMgr.Instance.SetEffect<EffectBase>(new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0), Vector3.one * 2);
            Assert.Equal(new Vector3(1, 2, 3), e.transform.position);
            Assert.Equal(new Vector3(2, 2, 2), e.transform.localScale);
            Assert.True(e.GetComponentInChildren<ParticleSystem>().isPlaying);
            EffectMgr.Instance.RemoveEffect(e);
            Assert.False(e.gameObject.activeInHierarchy);

            EffectBase again = EffectMgr.Instance.SetEffect<EffectBase>(new Vector3(4, 5, 6));
            Assert.Same(e, again);
            Assert.True(again.gameObject.activeInHierarchy);
            Assert.Equal(new Vector3(4, 5, 6), again.transform.position);
            // The second call gives no scale, and the reused effect must not keep the earlier
            // scale of 2.
            Assert.Equal(Vector3.one, again.transform.localScale);
        }
    }
}
