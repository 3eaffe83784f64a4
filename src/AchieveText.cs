/*
 * Slides one line of text in from the right while fading it in, holds it, then slides it out to
 * the left while fading it out, and tells the director to start the next text. Both fades are
 * iTween value tweens whose update and completion callbacks are found by the method names passed
 * as strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveText : MonoBehaviour
{
	[SerializeField] private Text text;

	private const float startOffsetX = 100f;
	private const float endOffsetX = -100f;

	private ResultDirectionAchieve director;

	private const float fadeInTime = 0.3f;
	private const float stayTime = 0.5f;
	private const float fadeOutTime = 0.3f;

	/// <summary>
	/// 0.3 + 0.5 + 0.3 = 1.1 seconds, which is when the delayed fade-out finishes.
	/// </summary>
	public float TotalAnimTime
	{
		get { return fadeInTime + stayTime + fadeOutTime; }
	}

	public void SetText(string str)
	{
		text.text = str;
		SingletonMonoBehaviour<LocalizeMgr>.Instance.SetFont(text);
	}

	public void StartAnim(ResultDirectionAchieve director)
	{
		// 自分を進行させるディレクター
		this.director = director;

		// 初期状態を適用しておく
		text.color = new Color(1, 1, 1, 0);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "easetype", iTween.EaseType.easeInOutSine, "time", fadeInTime, "onupdate", "updateFadeIn", "oncomplete", "completeFadeIn"));

		// With a director that has no next text, no fade-out is scheduled, so the text stays fully
		// visible.
		if(director == null || director.HasNext())
		{
			// The 0.8 second delay equals fadeInTime plus stayTime, so the fade-out starts right
			// after the hold.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", fadeOutTime, "delay", 0.8f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "updateFadeOut", "oncomplete", "completeFadeOut"));
		}
	}

	private void updateFadeIn(float value)
	{
		// Value 0 gives x = 100 and value 1 gives x = 0.
		var targetPos = Vector3.right * (startOffsetX * (1 - value));
		var targetColor = new Color(1, 1, 1, value);
		transform.localPosition = targetPos;
		text.color = targetColor;
	}

	private void completeFadeIn()
	{
		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SEType.TITLE_DESIDE);
	}

	private void updateFadeOut(float value)
	{
		// Value 0 gives x = 0 and value 1 gives x = -100.
		var targetPos = Vector3.right * (endOffsetX * value);
		var targetColor = new Color(1, 1, 1, 1 - value);
		transform.localPosition = targetPos;
		text.color = targetColor;
	}

	private void completeFadeOut()
	{
		if(director != null) director.StartNextTextAnim();
	}
}
