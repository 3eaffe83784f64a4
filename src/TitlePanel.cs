/*
 * Drives the title screen and its sub panels, all indexed by SubPanelEmum. On open it prepares
 * every sub panel, makes sure stage 0 is saved as unlocked, loads stage gareki information and
 * shows Main. One shared lockAllButtons flag, set in Awake, blocks taps and sub panel buttons
 * until VersionCheckEnd runs or two seconds pass. Opening a sub panel closes all others, while
 * Fade remembers an open panel and reopens it when Fade closes.
 */
using UnityEngine;

public class TitlePanel : GUIPanel {
	#region Inspector

	private bool lockAllButtons;

	[SerializeField] private SubPanelBase[] subPanels;

	[SerializeField] private GameObject everyPlayButton;
	[SerializeField] private GameObject achievementButton;
	[SerializeField] private GameObject quitGameButton;

	/// <summary>
	/// Values index subPanels directly, so the inspector array order must match this enum.
	/// </summary>
	public enum SubPanelEmum {
		Main,
		Achieve,
		Credit,
		Option,
		Driver,
		EveryPlay,
		VersionUp,
		StageSelect,
		Fade
	}

	#endregion

	/// <summary>
	/// Defaults to 0, so Main is reopened if no other panel was recorded.
	/// </summary>
	private int FadeBeforePanelIndex;


	private void Awake() {
		lockAllButtons = true;
	}


	public override void OnOpen() {
		base.OnOpen();
		initAllSubPanel();


		if (lockAllButtons) {
			//バージョンアップの判定がない場合
			StartCoroutine(coroutineVersionCheckEnd());
		}

		initPCButtons();
	}

	private void initPCButtons() {
		//        PCにだけおくとか実装できない
		quitGameButton.SetActive(false);
	}


	private System.Collections.IEnumerator coroutineVersionCheckEnd() {
		yield return new WaitForSeconds(2.0f);
		// Acts only if nothing has unlocked the buttons during the two seconds.
		if (lockAllButtons) {
			VersionCheckEnd(false);
		}
	}

	public void VersionCheckEnd(bool versionChanged) {
		if (versionChanged) {
			//バージョンアップUI表示
			lockAllButtons = false;
			// Unlocking must come first, because OnPressSubPanelOpenButton returns early while
			// locked.
			OnPressSubPanelOpenButton((int)SubPanelEmum.VersionUp);
		} else {
			lockAllButtons = false;
		}
	}


	public void OnTapTitlePanel() {
		if (lockAllButtons) {
			return;
		}

		OnClickSound();

		// Stays locked through the recording delay, so repeated taps cannot start the game twice.
		lockAllButtons = true;
		StartCoroutine(coroutineStartGameLater());
	}

	private System.Collections.IEnumerator coroutineStartGameLater() {
		if (SingletonMonoBehaviour<EveryPlayMgr>.Instance.WillRecord) {
			SingletonMonoBehaviour<EveryPlayMgr>.Instance.StartRecording();
			yield return new WaitForSeconds(0.5f);
		}

		lockAllButtons = false;

		SingletonMonoBehaviour<GameMgr>.Instance.OnInitGame();
	}

	public void OnPressAchieveButton() {
		SingletonMonoBehaviour<AchieveMgr>.Instance.NavigateToAchieveUI();
	}

	public void OnPressQuitGame() {
		SingletonMonoBehaviour<GameMgr>.Instance.QuitGame();
	}


	public override void OnClose() {
		base.OnClose();
	}


	private void initAllSubPanel() {
		foreach (SubPanelBase subPanel in subPanels) {
			subPanel.OnOpenParentPanel();
		}

		// ここでステージ１だけはアンロックされているという情報を確定させる
		if (!SingletonMonoBehaviour<SaveMgr>.Instance.LoadStageUnlock(0)) {
			SingletonMonoBehaviour<SaveMgr>.Instance.SaveStageUnlock(0, true);
		}

		SingletonMonoBehaviour<GarekiMgr>.Instance.LoadAllStageGarekiInformation();

		subPanels[(int)SubPanelEmum.Main].OnOpen();
	}

	public SubPanelBase GetSubPanel(SubPanelEmum subPanelType) {
		return subPanels[(int)subPanelType];
	}

	public void OnPressSubPanelOpenButton(int id) {
		if (lockAllButtons) {
			return;
		}

		// The target opens before the loop, and the loop skips id, so the target stays open.
		subPanels[id].OnOpen();
		for (int i = 0; i < subPanels.Length; i++) {
			//他のパネルを全部閉じる
			if (i != id && subPanels[i].IsOpen) {
				subPanels[i].OnClose();
			}
		}


		OnClickSound();
	}

	public void OnPressCloseSubPanelButton(int id) {
		if (lockAllButtons) {
			return;
		}
		subPanels[id].OnClose();
		// Closes the panel and deactivates its object, then Main is shown again.
		subPanels[id].gameObject.SetActive(false);

		subPanels[(int)SubPanelEmum.Main].OnOpen();

		OnClickSound();
	}

	//Fadeは何が開いてようが使えるようにする
	public void OpenFadeSubPanel() {
		lockAllButtons = true;
		subPanels[(int)SubPanelEmum.Fade].OnOpen();
		for (int i = 0; i < subPanels.Length; i++) {
			// The last match wins; with Main (0) and Option (3) open, index 3 is stored.
			if (i != (int)SubPanelEmum.Fade && subPanels[i].IsOpen &&
			    subPanels[i].IsOpen) {
				Debug.Log(i);
				FadeBeforePanelIndex = i;
			}
		}
	}

	public void CloseFadeSubPanelOpenBeforeSubPanel() {
		lockAllButtons = false;
		subPanels[(int)SubPanelEmum.Fade].OnClose();
		subPanels[(int)SubPanelEmum.Fade].gameObject.SetActive(false);

		subPanels[FadeBeforePanelIndex].OnOpen();
	}
}
