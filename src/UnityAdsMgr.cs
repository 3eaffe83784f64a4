/*
 * Wraps Unity Ads for rewarded video. Init must run first, since it initializes the SDK and builds
 * the ShowOptions whose result callback forwards each ad result to AdMgr.OnEndUnityAds.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsMgr : ManagerBase<UnityAdsMgr>
{
    private string gameID;

    private ShowOptions option;

    string resultStr = string.Empty;

    public void Init( string id )
    {
        gameID = id;

        if (Advertisement.isSupported)
        {
            // The second argument, false, turns test mode off.
            Advertisement.Initialize(gameID, false);
            
            option = new ShowOptions
            {
                pause = true,
                resultCallback = result => 
                {
                    Debug.Log("comp " + result.ToString());
                    
                    //報酬付与処理呼び出し
                    OnCompleteAds(result);
                }
            };
        }
    }

    public bool IsReady()
    {
        if ( Advertisement.isReady() && Advertisement.isSupported )
        {
            return true;
        }
        return false;
    }

    //リワードビデオ
    public void ShowUnityAds()
    {
        // When no ad is ready the call does nothing, so callers can check IsReady first.
        if (Advertisement.isReady())
        {
            Advertisement.Show("rewardedVideoZone", option);
            return;
        }
    }

    //広告終了時に呼ばれる
    private void OnCompleteAds(ShowResult result)
    {
        SingletonMonoBehaviour<AdMgr>.Instance.OnEndUnityAds(result);
    }
}
