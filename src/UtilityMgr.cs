/*
 * Opens store and video web pages through the platform and hands out store addresses as strings;
 * when the manager's end step runs, it also unloads unused assets and forces garbage collection.
 */
using System;
using UnityEngine;

public class UtilityMgr : ManagerBase<UtilityMgr>
{
    private const string StoreURLAndroid = "market://details?id=jp.co.dalsavio.DSS1";

    private const string StoreURLiOS = "https://itunes.apple.com/us/app/tuo-zou-bingshimyureta/id989061254?l=ja&ls=1&mt=8";

    public void NavigateReviewPage()
    {
        Application.OpenURL(StoreURLAndroid);
    }

    public string GetStoreURL()
    {
        return "https://play.google.com/store/apps/details?id=jp.co.dalsavio.DSS1";
    }

    public void NavigateEveryplayPage()
    {
        Application.OpenURL("https://everyplay.com/desertersimulator/home");
    }

    public string GetSNSURL()
    {
        // Returns both store addresses joined by a single space.
        return StoreURLAndroid + " " + StoreURLiOS;
    }

    protected override void EndResult()
    {
        base.EndResult();
        // Any exception from cleanup is swallowed, so the end step still finishes.
        try
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        catch (Exception)
        {
        }
    }
}
