/*
 * Builds the localized share text, filling in the score and the store URL with string.Format, and
 * passes it with an optional image path to SocialConnector.Share with an empty URL.
 */
using UnityEngine;

/// <summary>
/// SNS系を管理。
/// SocialConnectorのプラグインを使用。
/// </summary>
public class SNSMgr : ManagerBase<SNSMgr>
{
    public void ShareSNS(string Score, string imagePath = null)
    {
        string originalText = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(DSSLocalize.LocalizeKey.SHARE_TEXT);
        string text = string.Format(originalText, Score, SingletonMonoBehaviour<UtilityMgr>.Instance.GetStoreURL());
        share(text, string.Empty, imagePath);
    }

    void share(string text, string url, string imagePath = null)
    {
        SocialConnector.Share(text, url, imagePath);
    }
}
