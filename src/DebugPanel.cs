/*
 * Debug panel whose button handlers call straight into the singleton managers. They reset the
 * save, grant love points, unlock every driver and player, trigger or enable the result-panel
 * gifts, switch language, move the player, add distance and change stage. The panel keeps no state
 * of its own beyond the DebugParent group, which OnOpen hides and the show button toggles.
 */
using UnityEngine;

public class DebugPanel : GUIPanel
{
    [SerializeField]
    GameObject DebugParent;

    public override void OnOpen()
    {
        base.OnOpen();

        // Each open starts with the debug controls hidden, so the show button must be pressed
        // before any of them can be reached.
        this.DebugParent.SetActive(false);
    }

    public void OnPressShowButton()
    {
        this.DebugParent.SetActive(!this.DebugParent.activeSelf);
    }

    public void OnPressHideButton()
    { 
        CloseSelf();
    }

    public void OnPressDelSaveButton()
    {
        SingletonMonoBehaviour<SaveMgr>.Instance.ResetSave();
    }

    public void OnPressAddLP500()
    {
        SingletonMonoBehaviour<ScoreMgr>.Instance.OnRewardLovePoint(500);
    }

    public void OnPressDead()
    {
        Player player = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer();

        // With no player this does nothing; otherwise the player is placed three units straight
        // above the world origin.
        if (player)
        {
            player.transform.position = Vector3.up * 3;
        }
    }

    public void OnPressUnlockBikeAndDriverk()
    {
        // The bound is read again from PlayerParamMgr on every pass, and indices 0 through count
        // minus one are unlocked in turn, so a count of zero unlocks nothing.
        for (int i = 0; i < SingletonMonoBehaviour<PlayerParamMgr>.Instance.GetHumanParamCount(); i++)
        {
            SingletonMonoBehaviour<PlayerMgr>.Instance.SetDriverUnlock(i);
        }

        for (int i = 0; i < SingletonMonoBehaviour<PlayerParamMgr>.Instance.GetPlayerParamCount(); i++)
        {
            SingletonMonoBehaviour<PlayerMgr>.Instance.SetPlayerUnlock(i);
        }
    }

    public void OnPressFreeGiftButton()
    {
        // These calls go through ResultPanel's own handlers, so they do nothing while its buttons
        // are still locked during the first second after it opens.
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().OnPressFreeGift();
    }

    public void OnPressUnlockFreeGiftButton()
    {
        SingletonMonoBehaviour<RewardMgr>.Instance.DEBUG_UnlockFreeGiftButton();
    }

    public void OnPressMovieGiftButton()
    {
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().OnPressMovieGiftButton();
    }

    public void OnPressUnLockMovieGiftButton()
    {
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetVisibleMovieGiftButton(true);
    }

    public void OnPressSetLanguage(int num)
    {
        // The int is cast straight to LanguageType with no range check.
        SingletonMonoBehaviour<LocalizeMgr>.Instance.SetLanguageType((LanguageType)num);
    }

    public void OnPressMove1000m()
    {
        SingletonMonoBehaviour<PlayerMgr>.Instance.DEBUG_ForceMovePlayer(1000);
    }

    public void OnPressPathedDistance5000()
    {
        SingletonMonoBehaviour<ScoreMgr>.Instance.AddPathedDistance(5000);
    }

    public void OnPressStageChange(int num)
    {
        Debug.Log("num:" + num);
        // The stage change runs as a coroutine owned by this panel, so disabling or destroying the
        // panel stops it partway.
        StartCoroutine(SingletonMonoBehaviour<DataBaseMgr>.Instance.StageChange(num));
    }

}
