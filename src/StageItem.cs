/*
 * Holds one stage card's number, name and thumbnail, filled from a StageParamInfo, with the locked
 * sprite shown while the stage is locked. The name and number are only stored for the getters, and
 * the thumbnail is the only one drawn. StartFlash has iTween run a value from 0 to 1 over
 * flashTime seconds and call updateFlash and completeFlash by name. Those map the value through
 * flashAlphaCurve to the overlay's alpha and hide the overlay at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageItem : MonoBehaviour
{
	[SerializeField] private int StageNum;
	[SerializeField] private string StageName;	
	[SerializeField] private Image Thumbnail;
	
	[SerializeField] private Image flashImage = null;
	[SerializeField] private AnimationCurve flashAlphaCurve = null;

	public StageParamInfo StageInfo;

	private float flashTime = 1.6f;

	void Awake(){
		flashImage.gameObject.SetActive(false);
	}

	public void SetInfo(StageParamInfo _info) {
		StageInfo = _info;
		ApplyInfo();
	}

	public void ApplyInfo() {
		SetName(StageInfo.Name);
		SetThumbnail(StageInfo.Locked == true ? StageInfo.LockedSprite : StageInfo.Sprite);
		SetStageNumber(StageInfo.Index);
	}

    public void SetName(string name)
    {
        StageName = name;
    }

    public void SetStageNumber(int num)
    {
        StageNum = num;
    }

	public void SetThumbnail(Sprite sp){
		Thumbnail.sprite = sp;
	}

	public int GetStageNum()
    {
        return StageNum;
    }

    public string GetStageName()
    {
        return StageName;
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
	void updateFlash(float value) {
		float alpha = flashAlphaCurve.Evaluate(value);
		flashImage.color = new Color(1f, 1f, 1f, alpha);
	}

	void completeFlash() {	
		flashImage.gameObject.SetActive(false);
	}
}
