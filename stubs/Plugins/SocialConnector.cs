// Stand-in for the SocialConnector plug-in: the share sheet is printed.
using UnityEngine;

public static class SocialConnector
{
    public static void Share(string text, string url, string imagePath)
    {
        Engine.Log("SocialConnector.Share text=\"" + text + "\" url=\"" + url + "\" image=\"" + imagePath + "\"");
    }
}
