/*
 * Fills one player selection card from a PlayerParamInfo: the name, the thumbnail (the locked
 * sprite while locked) and three red-light gauges. StartFlash shows an overlay and has iTween run
 * a value from 0 to 1 over flashTime seconds. iTween calls updateFlash by name on each step, which
 * maps the value through flashAlphaCurve to the overlay's alpha. At the end it calls completeFlash
 * by name, which hides the overlay again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerParamItem : MonoBehaviour
{
	#region Image
	[SerializeField] private Image thumbnail;
	[SerializeField] private Text nameText;
	[SerializeField] private ParamRedLight speedLight;
	[SerializeField] private ParamRedLight handlingLight;
	[SerializeField] private ParamRedLight ridingLight;
	[SerializeField] private Image flashImage;
	[SerializeField] private AnimationCurve flashAlphaCurve;
	#endregion

	private void Awake() {
		// The overlay stays hidden until a flash starts.
		flashImage.gameObject.SetActive(false);
	}
	public PlayerParamInfo info;
	private float flashTime = 1.6f;

	public void SetInfo(PlayerParamInfo _info) {
		info = _info;
		ApplyInfo();
	}

	public void ApplyInfo() {
		SetName(info.Name);
		SetThumbnail( info.Locked ? info.LockedSprite : info.Sprite);
		SetParam1(info.Param1);
		SetParam2(info.Param2);
		SetParam3(info.Param3);
	}

	public void SetThumbnail(Sprite sp) {
		thumbnail.sprite = sp;
	}

	public void SetName(string na) {
		nameText.text = na;
	}

	public void SetParam1(int num) {
		speedLight.SetLight(num, true, false);
	}

	public void SetParam2(int num) {
		handlingLight.SetLight(num, true, false);
	}

	public void SetParam3(int num) {
		ridingLight.SetLight(num, true, false);
	}

    public void StartFlash()
    {
		flashImage.gameObject.SetActive(true);

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0f,
            "to", 1f,
			"time", flashTime,
			"onupdate", "updateFlash",
			"oncomplete", "completeFlash"
		));
    }
	/// <summary>
	/// iTween reaches this method through the name given in StartFlash, so renaming it means
	/// changing that string too.
	/// </summary>
	void updateFlash(float value) {
		float alpha = flashAlphaCurve.Evaluate(value);
		flashImage.color = new Color(1f, 1f, 1f, alpha);
	}

	void completeFlash() {	
		flashImage.gameObject.SetActive(false);
	}
}
