using UnityEngine;
using System;

/// <summary>
/// Reads one number from the game's server; on failure it does not call back.
/// </summary>
public class SettingFromWebMgr : ManagerBase<SettingFromWebMgr>
{
    const string URL = "http://203.0.113.10/check/MovieGiftSetting";

    public void GetInt(Action<int> onGet)
    {
        NKWWW www = new NKWWW(URL, this);
        www.Request(
            delegate (WWW result)
            {
                int num;
                if (int.TryParse(result.text.Trim(), out num))
                {
                    onGet(num);
                }
            },
            delegate (string error) { Debug.Log("failed web setting " + error); },
            delegate () { Debug.Log("failed web setting timeout"); });
    }
}
