/*
 * A pickup that unlocks the bike or driver slot set by ItemStatus and ItemNum, the first time a
 * PlayerBody-tagged collider enters it. Start reads the localized name and checks whether the slot
 * is already unlocked; if it is, the trigger does nothing. On a find, it stores the unlock, plays
 * the effect and sound, shows the name on the game panel and tweens the point light.
 */
using UnityEngine;
using System;
using DSSLocalize;

public class HitGetBakeorPlayer : MonoBehaviour
{
	private enum GetItem
	{
		Bike,
		Human
	}

	[SerializeField]
	private GetItem ItemStatus;

	[SerializeField]
	private LocalizeKey Key;

	private String LocalizedItemName;
	
	[SerializeField]
	private int ItemNum;

	[SerializeField]
	private GameObject getEffect;

	[SerializeField]
	private Light pointLight;

	[SerializeField]
	private AnimationCurve lightCurve;

	private bool UnlockCheck;

	// Use this for initialization
	void Start()
	{
		LocalizedItemName = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(Key);

		Debug.Log("LocalizedItemName" + LocalizedItemName);

		if (ItemStatus == GetItem.Bike)
		{
			UnlockCheck = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayerUnlock(ItemNum);
		}
		else if (ItemStatus == GetItem.Human)
		{
			UnlockCheck = SingletonMonoBehaviour<PlayerMgr>.Instance.GetDriverUnlock(ItemNum);
		}

		getEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter( Collider other)
	{
		if ( UnlockCheck )
		{
			return;
		}

		if( other.gameObject.tag == "PlayerBody")
		{
			OnFindItem();
		}
	}
	
	
	private void OnFindItem()
	{
		// This flag is set first so that any later trigger entries return early.
		UnlockCheck = true;

		if (ItemStatus == GetItem.Bike)
		{
			Debug.Log("Bike");
			SingletonMonoBehaviour<PlayerMgr>.Instance.SetPlayerUnlock(ItemNum);
		}
		else if (ItemStatus == GetItem.Human)
		{
			if( ItemNum == 10 )
			{
				SingletonMonoBehaviour<AchieveMgr>.Instance.SetAchieveCnt( AchieveType.FIND_QUERY, 1 );
			}
			
			Debug.Log("Human");
			SingletonMonoBehaviour<PlayerMgr>.Instance.SetDriverUnlock(ItemNum);
		}

		getEffect.SetActive(true);

		SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SEType.Find_Query);
		SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<GamePanel>().ShowFindBikeorHuman(LocalizedItemName);

		// iTween calls updatePointLight by name each frame with a value rising from 0 to 1 over 5
		// seconds. That value samples lightCurve to set the light intensity.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "updatePointLight", "time", 5f));
	}

	void updatePointLight(float val)
	{
		if( pointLight )
		{
			pointLight.intensity = lightCurve.Evaluate(val);
		}
	}
}
