/*
 * Checks at Start whether the app's version text matches the one published in a remote file, and
 * reports the outcome to the title panel: true when the fetched text differs, false on a match, on
 * a failed request or on a timeout.
 */
using System;
using UnityEngine;

public class VersionMgr : ManagerBase<VersionMgr> {
	private const string filePath = "http://203.0.113.10/check/";
	private const string fileName = "AndroidVersion";
	private const string versionText = "1";

	protected string settingFileURL {
		// The tick count makes every request URL unique.
		get { return filePath + fileName + "?c=" + DateTime.Now.Ticks; }
	}

	// connection timeout
	private const int timeout = 2;

	// response allow time second 
	private float responseAllowTime;
	
	// cache instance
	private NKWWW nkwww;
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		nkwww = new NKWWW(settingFileURL, this);
		nkwww.TimeOut = timeout;
		// responseAllowTime holds the deadline, 2 seconds after the request starts.
		responseAllowTime = Time.time + timeout;
		nkwww.Request(OnSuccess, OnFailed, OnTimeout);
	}

	// success
	private void OnSuccess(WWW www)
	{
		string newVersionNumber = www.text.Trim();
		Debug.Log("new Version is " + newVersionNumber + " current:" + versionText);
		// A plain string comparison after trimming: any other text, higher or lower, counts as
		// changed.
		if (versionText != newVersionNumber) {
			// version changed!
			OnVersionChanged();
		}else{
			NotVersionChange();
		}
	}

	// failed
	private void OnFailed(string error)
	{
		Debug.Log("failed version check " + error);
		// A failed check reports no change, so the title flow continues as it does for a match.
		NotVersionChange();
	}

	private void OnTimeout()
	{
		Debug.Log("failed version check timeout");
		NotVersionChange();
	}

	// Changed Version!
	private void OnVersionChanged(){
		SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<TitlePanel>().VersionCheckEnd(true);
	}

	// Not Changed Version!
	private void NotVersionChange(){
		SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<TitlePanel>().VersionCheckEnd(false);
	}
}
