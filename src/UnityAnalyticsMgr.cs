/*
 * Starts the Unity Analytics SDK when this manager's Start runs.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsMgr : ManagerBase<UnityAnalyticsMgr> {

	protected override void Start () {
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_APP_ID");
	}

}
