/*
 * Runs the pause menu. Resume hides the menu and plays a countdown, CountText[3] down to
 * CountText[0], driven by iTween, before ending the pause. Retry and give-up tell GameMgr or
 * PlayerMgr and close the panel straight away. The countdown chains itself: each tween's
 * oncomplete calls nextCount again until count drops below zero.
 */
using UnityEngine;

public class PauseSubPanel : SubPanelBase {

    const int countStart = 3;

    [SerializeField] private GameObject PauseParent;
    [SerializeField] private GameObject CountDownParent;
    /// <summary>
    /// Indexed by count from 3 down to 0, so it needs at least four entries.
    /// </summary>
    [SerializeField] private GameObject[] CountText;

    private int count;

    private GameObject currentCountObject;

    public override void OnOpen() {
        base.OnOpen();

        this.CountDownParent.SetActive(false);
        this.PauseParent.SetActive(true);
    }

    public void OnPressResumeButton() {
        this.InitCountDown();
        this.OnClickSound();
    }

    public void OnPressRetry() {
        base.OnClose();
        GameMgr.Instance.EndPause();
        GameMgr.Instance.RetryInGame();

        this.OnClickSound();
    }

    public void OnPressGiveUP() {
        PlayerMgr.Instance.StartGiveup();
        this.OnClickSound();

        this.endPause();
    }

    private void endPause() {
        GameMgr.Instance.EndPause();
        base.OnClose();
    }

    #region count down
    private void InitCountDown() {
        this.PauseParent.SetActive(false);
        this.CountDownParent.SetActive(true);

        this.count = PauseSubPanel.countStart;

        foreach (var obj in this.CountText) {
            obj.SetActive(false);
        }

        this.nextCount();
    }

    private void nextCount() {
        if (this.count >= 0) {
            if (this.currentCountObject != null) {
                this.currentCountObject.SetActive(false);
            }

            this.currentCountObject = this.CountText[this.count];
            this.currentCountObject.SetActive(true);

            this.updateCount(0);
            this.count--;

            // ignoretimescale ties the 0.8 s tween to real time rather than Time.timeScale. The
            // onupdate and oncomplete names are looked up as methods on this GameObject.
            iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0,
            "to", 1,
            "time", 0.8f,
            "easetype", iTween.EaseType.easeInOutSine,
            "ignoretimescale", true,
            "onupdate", "updateCount",
            "oncomplete", "nextCount")
            );


        } else {
            this.currentCountObject = null;

            this.endPause();
        }
    }

    private void updateCount(float val) {
        // Scales the current number from 1 at val 0 to 1.7 at val 1; for example, 0.5 gives 1.35.
        float beta = 0.7f * val + 1f;

        this.currentCountObject.transform.localScale = Vector3.one * beta;
    }
    #endregion
}
