/*
 * Starts Unity Ads at launch and plays one rewarded video at a time. The callback given to
 * ShowRewardMovie is kept until OnEndUnityAds, which clears it before calling it, so each callback
 * fires at most once.
 */
using UnityEngine.Advertisements;
using System;

public class AdMgr : ManagerBase<AdMgr>
{
    const string UnityAdsGameID = "1000000";

    Action<bool> onEndRewardMovie;

    protected override void Start()
    {
        base.Start();
        SingletonMonoBehaviour<UnityAdsMgr>.Instance.Init(UnityAdsGameID);
    }

    public bool CanShowRewardMovie()
    {
        return SingletonMonoBehaviour<UnityAdsMgr>.Instance.IsReady();
    }

    public void ShowRewardMovie(Action<bool> onEnd)
    {
        onEndRewardMovie = onEnd;
        SingletonMonoBehaviour<UnityAdsMgr>.Instance.ShowUnityAds();
    }

    public void OnEndUnityAds(ShowResult result)
    {
        if (onEndRewardMovie == null)
        {
            return;
        }
        Action<bool> onEnd = onEndRewardMovie;
        // Cleared before the call, so a callback that shows another ad keeps its new callback.
        onEndRewardMovie = null;
        // Only a finished ad is rewarded.
        onEnd(result == ShowResult.Finished);
    }
}
