/*
 * Captures the screen to a PNG file, by default ScreenShot.png under
 * Application.persistentDataPath, keeps the captured texture and hands it to ResultPanel when the
 * result screen opens. It can also load an image file back into a texture.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// スクリーンショットを管理する
/// </summary>
public class ScreenShotMgr : ManagerBase<ScreenShotMgr>
{
    public delegate void OnCapturedScreenShot(string filePath);

	const string defaultFileName = "ScreenShot.png";
    Texture2D latestTakeTexture;

    private void TakeScreenShot(string fileName, OnCapturedScreenShot _onComp = null)
    {
        if (fileName == string.Empty)
        {
            fileName = Application.persistentDataPath + "/" + defaultFileName;
        }
        // Only the latest capture is kept; the previous texture is destroyed before a new capture
        // starts.
        Destroy(latestTakeTexture);
        latestTakeTexture = null;

        StartCoroutine(coroutineTakeScreenShot(fileName, _onComp));
    }
    private void TakeScreenShot(OnCapturedScreenShot _onComp = null)
    {
        TakeScreenShot(string.Empty, _onComp);
    }


	IEnumerator coroutineTakeScreenShot(string fileName, OnCapturedScreenShot _onComp = null)
{
		// Waiting for the end of the frame lets rendering finish before ReadPixels copies the
		// whole screen.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		latestTakeTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		latestTakeTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		latestTakeTexture.Apply();

		byte[] bytes = latestTakeTexture.EncodeToPNG();
		// The file is written synchronously, and the callback then receives the path that was
		// actually used.
		File.WriteAllBytes(fileName, bytes);

		if (_onComp != null)
			_onComp(fileName);
		}

    /// <summary>
    /// 画像ファイルからテクスチャを作成する
    /// </summary>
    /// <returns>画像ファイルのテクスチャ</returns>
    public Texture2D GetTexture(string filePath)
    {
        Texture2D tex = null;

        if (File.Exists(filePath))
        {
            // 画像を取ってくる
            byte[] bytes = File.ReadAllBytes(filePath);
            // 画像を変換
            tex = new Texture2D(0, 0);
            // LoadImage resizes the 0 by 0 texture to the image's own dimensions.
            tex.LoadImage(bytes);
        }
        else
        {
            Debug.LogError("Cannnot find TextureFile : " + filePath);
        }

        // Returns null when the file does not exist, after logging an error.
        return tex;
    }

    // スクリーンショット保存先(ここから出さない)
    public string GetDefaultTexturePath()
    {
        return Application.persistentDataPath + "/" + defaultFileName;
    }

    // スクリーンショットを取る
    public void TakeAndSetScreenShot()
    {
        TakeScreenShot();
    }

    // 結果画面が表示された時
    protected override void InitResult()
    {
        base.InitResult();
        // スクリーンショットがあれば、セットしとく。
        if (latestTakeTexture)
        {
            SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetScreenShot(latestTakeTexture);
        }
    }
}
