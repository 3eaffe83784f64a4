/*
 * Result screen shown after a run. OnOpen locks every gated button for one second, prepares the
 * sub-panels, gift and gatya buttons, review prompt, screenshot frame, score texts and love point
 * display, and finally starts the queued result direction after the end of the frame. Sub-panels
 * live in one array indexed by ResultSubPanelEnum values, so the serialized order must match the
 * enum. A love point gain is animated in FixedUpdate by interpolating between stored start and end
 * times. A pause counter lets the review prompt hold off the result direction until every pause
 * has been resumed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ResultPanel : GUIPanel
{
    /// <summary>
    /// Seconds of animation per point added; for example, adding 100 points animates for 3 seconds.
    /// </summary>
    const float LovePointAnimBaseTime = 0.03f;
    /// <summary>
    /// Together with the first count, this shows the review prompt at play counts 5, 15, 25 and so
    /// on.
    /// </summary>
    const int ReviewPanelShowCountInterval = 10;
    const int ReviewPanelShowFirstCount = 5;

    [SerializeField]
    NumericToImageUGUI distanceImageNum;

    [SerializeField]
    GameObject[] letterBox;

    [SerializeField]
    GameObject[] centeringIimages;

    bool movedOculusPos = false;
    /// <summary>
    /// Set on open and cleared by a coroutine one second later. The gift, gatya, title, share and
    /// retry handlers check it; the review and sub-panel handlers do not.
    /// </summary>
    bool lockAllButtons;

	public override void OnOpen()
    {
        base.OnOpen();

        lockAllButtons = true;
        // The pause state is reset before initReviewSubPanel, which may pause the result direction
        // again.
        isPauseResultDirection = false;
        pauseRequestCount = 0;
        StartCoroutine(coroutineButtonUnlockLater());

        // Order matters: the sub-panels must be initialised before the review prompt opens one,
        // and the direction coroutine is started last so it can see any pause the review prompt
        // requested.
        initSubPanels();
        initMovieGift();
        initFreeGift();
        initGatya();
        initReviewSubPanel();

        initScreenShot();

        SetBestDistance();
        SetGarekiRemain();
        initPCButton();

        initLovePoint();

        StartCoroutine(startResultDirection());
	}

    IEnumerator coroutineButtonUnlockLater()
    {
        yield return new WaitForSeconds(1.0f);
        lockAllButtons = false;
    }

    public override void OnClose()
    {
        base.OnClose();
        StopLovePointAnim();
    }

    

    [SerializeField]
    SubPanelBase[] subPanels;

    /// <summary>
    /// Records the last panel opened, not the one now showing. CloseSubPanel leaves it unchanged;
    /// only CloseResultDirection resets it to Main.
    /// </summary>
    ResultSubPanelEnum latestOpenSubPanel;

    void initSubPanels()
    {
        foreach (SubPanelBase subPanel in subPanels)
        {
            subPanel.OnOpenParentPanel();
        }

        OpenSubPanel((int)ResultSubPanelEnum.Main);
    }

    public SubPanelBase GetSubPanel(ResultSubPanelEnum type)
    {
        // The enum value is used directly as an array index, so a value past the array's end
        // throws IndexOutOfRangeException.
        return subPanels[(int)type];
    }

    public void OnPressOpenSubPanel(int index)
    {
        OpenSubPanel(index);
    }

    public void OpenSubPanel(int index)
    {
        SubPanelBase subPanel = subPanels[index];
        latestOpenSubPanel = (ResultSubPanelEnum)index;
        subPanel.OnOpen();
    }

    public void OnPressCloseSubPanel(int index)
    {
        CloseSubPanel(index);
    }

    public void CloseSubPanel(int index)
    {
        subPanels[index].OnClose();
    }

    public ResultSubPanelEnum GetCurrentSubPanel()
    {
        return this.latestOpenSubPanel;
    }

	public void SetDistance(float dis)
    {
        this.distanceImageNum.SetNumber(dis, 3);
	}

    void SetGarekiRemain()
    {
        this.garekiRemainText.SetNumber(SingletonMonoBehaviour<GarekiMgr>.Instance.GetDistanceRemain(), 3);
    }

	void SetBestDistance()
	{
        float bestScore = SingletonMonoBehaviour<ScoreMgr>.Instance.GetBestScore();
        this.bestDistanceText.SetNumber(bestScore, 3);
	}

	void SetButtonEnable(Button btn, bool isEnable)
	{
		btn.interactable = isEnable;
	}

	void initScreenShot()
	{
		Canvas canvas = GetComponentInParent<Canvas>();
		RectTransform canvasTrans = canvas.GetComponent<RectTransform>();
		
		// The screenshot frame keeps its height, and its width is set to match the canvas aspect
		// ratio. For example, a 1920 by 1080 canvas gives a ratio of about 1.78, so a height of
		// 300 becomes a width of about 533.
		float screenShotHeight = screenshotParent.rect.height;
		//対象となる解像度＄にすればいいが、コーディングが遅いので、Canvasのret比率を　横/縦で出して掛けただけしてスクリーンショットと同じ比率へ。
		float ratio = canvasTrans.rect.width / canvasTrans.rect.height;
		
		Rect rect = screenshotParent.rect;
		rect.width = screenShotHeight * ratio;
		screenshotParent.sizeDelta = new Vector2(rect.width, rect.height);
	}

    [SerializeField]
    RawImage screenShotImage;

    public void SetScreenShot(Texture2D screenShotTexture)
    {
        screenShotImage.texture = screenShotTexture;
	}

    [SerializeField]
	NumericToImageUGUI lovePointText;

    [SerializeField]
	NumericToImageUGUI bestDistanceText;

	[SerializeField]
    NumericToImageUGUI garekiRemainText;

	[SerializeField]
	GameObject[] PCDisableObjects;

    [SerializeField]
    RectTransform PCScreenShotPosition;

    [SerializeField]
    RectTransform PCFreeGiftPos;

    [SerializeField]
    RectTransform PCGatyaGiftPos;

	void initPCButton()
	{
	}
    
    void initLovePoint()
    {
        SetLovePoint(SingletonMonoBehaviour<ScoreMgr>.Instance.CurrentLovePoint, 0);
    }

    public void SetLovePoint(int lovePoint, int addPoint = 0)
    {
        // Zero shows the total at once. Otherwise the text counts up from lovePoint minus
        // addPoint; for example, 1200 with 100 added starts at 1100 and ends 3 seconds later. A
        // negative addPoint sets the end time in the past, so the next update writes the final
        // value straight away.
        if (addPoint == 0)
        {
            this.lovePointText.SetNumber(lovePoint);
            flushedLovePointText = true;
        }
        else
        {
            lovePointStartPoint = lovePoint - addPoint;
            lovePointAddPoint = addPoint;
            lovePointAnimStartTime = Time.time;
            lovePointAnimEndTime = Time.time + LovePointAnimBaseTime * addPoint;
            flushedLovePointText = false;
            // The gain sound stops either when updateLovePointAnim writes the final total or when
            // StopLovePointAnim runs.
            SingletonMonoBehaviour<SoundEffectMgr>.Instance.StartLovePointGain();
        }
    }

    /// <summary>
    /// Runs at the fixed physics rate, so the number of spawned items depends on the fixed timestep
    /// rather than on the frame rate.
    /// </summary>
    void FixedUpdate()
    {
        updateLovePointAnim();
    }

    //lovePointを奇麗に加算されている画面へ見せる処理。
    float lovePointAnimStartTime;
    /// <summary>
    /// Moved into the past by StopLovePointAnim to end an animation early; because it starts at
    /// zero, no animation runs before the first SetLovePoint call.
    /// </summary>
    float lovePointAnimEndTime;
    int lovePointStartPoint;
    int lovePointAddPoint;
    /// <summary>
    /// Ensures the final total is written, and the end sound played, only once per animation; a
    /// direct SetLovePoint call also sets it so that a stopped animation cannot write an old total.
    /// </summary>
    bool flushedLovePointText;

    [SerializeField]
    RectTransform lovePointAnimParent;
    [SerializeField]
    ResultLovePointAnimItem lovePointPrefab;
    /// <summary>
    /// Tracks the spawned items so that DestroyAllLovePoint can remove any still alive;
    /// DestroyLovePoint removes them one at a time.
    /// </summary>
    List<ResultLovePointAnimItem> lovePointList = new List<ResultLovePointAnimItem>();

    void updateLovePointAnim()
    {
        if (Time.time > lovePointAnimEndTime)
        {
            if (!flushedLovePointText)
            {
                flushedLovePointText = true;
                lovePointText.SetNumber(lovePointStartPoint + lovePointAddPoint);
                SingletonMonoBehaviour<SoundEffectMgr>.Instance.EndLovePointGain();
            }

            return;
        }

        float time = Time.time - lovePointAnimStartTime;
        float maxTime = lovePointAnimEndTime - lovePointAnimStartTime;

        // Runs from 0 to 1 over the animation; for example, 1.5 seconds into a 3-second gain of
        // 100 from 1100, the text shows 1150.
        float timeRatio = time / maxTime;

        // Spawns two items on each fixed step during the first 80 percent of the animation and
        // none after that.
        if (timeRatio <= 0.8f)
        {
            for (int i = 0; i < 2; i++)
            {
                ResultLovePointAnimItem go = Instantiate<ResultLovePointAnimItem>(lovePointPrefab);
                RectTransform tr = go.GetComponent<RectTransform>();
                tr.SetParent(lovePointAnimParent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                lovePointList.Add(go);
            }
        }

        float currentPoint = lovePointStartPoint + lovePointAddPoint * timeRatio;
        // The cast truncates toward zero, so the text reaches the full total only when the final
        // value is written.
        lovePointText.SetNumber((int)currentPoint);
    }

    void StopLovePointAnim()
    {
        // Forces the end branch on the next FixedUpdate, which writes start plus added points
        // unless a direct SetLovePoint has already marked the text as flushed.
        lovePointAnimEndTime = Time.time - 1;
        DestroyAllLovePoint();
        SingletonMonoBehaviour<SoundEffectMgr>.Instance.EndLovePointGain();
    }

    public void DestroyLovePoint(ResultLovePointAnimItem item)
    {
        Destroy(item.gameObject);
        lovePointList.Remove(item);
    }

    public void DestroyAllLovePoint()
    {
        // Destroy is deferred to the end of the frame, so the list can be enumerated safely and
        // then cleared afterwards.
        foreach (ResultLovePointAnimItem item in lovePointList)
        {
            Destroy(item.gameObject);
        }

        lovePointList.Clear();
    }

    [SerializeField]
    RectTransform screenshotParent;

    [SerializeField]
    GameObject movieGiftParent;
	[SerializeField]
	Button movieGiftButton;

    void initMovieGift()
    {
        // Hides the movie gift area only when the returned value is 0, whenever the callback runs;
        // any other value leaves the scene's setting as it is.
        SingletonMonoBehaviour<SettingFromWebMgr>.Instance.GetInt((int num) => 
        {   
            if(num == 0)
            {
                movieGiftParent.SetActive(false);
            }
        });
    }

    public void SetVisibleMovieGiftButton(bool isActive)
	{
		movieGiftButton.interactable = isActive;
	}

	public void OnPressMovieGiftButton()
	{
        if (!lockAllButtons)
        {
            SingletonMonoBehaviour<RewardMgr>.Instance.ShowMovieGift();
            this.OnClickSound();
            StopLovePointAnim();
        }
	}

    public void OnEndMovieGift(bool canReward)
    {
        // After a movie ends, the button stays disabled until SetVisibleMovieGiftButton(true) is
        // called.
        movieGiftButton.interactable = false;
    }

    [SerializeField]
    RectTransform freeGiftParent;
	[SerializeField]
	Text freeGiftText;
    [SerializeField]
	Button freeGiftButton;

	void initFreeGift()
	{
	}

    public void SetFreeGiftTime(int minute, int sec, long ticks)
    {
        SingletonMonoBehaviour<LocalizeMgr>.Instance.SetFont(freeGiftText);

        // A positive tick count means the gift is still counting down, and both parts are padded
        // to two digits, so 5 minutes and 7 seconds prints as 05 and 07. The button is usable only
        // when ticks are zero or fewer.
        if (ticks > 0)
        {
            string key = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(DSSLocalize.LocalizeKey.RESULT_FREE_GIFT_REMAIN);
            key = string.Format(key, minute.ToString("00"), sec.ToString("00"));

            freeGiftText.text = key;
        }
        else
        {
            freeGiftText.text = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(DSSLocalize.LocalizeKey.RESULT_FREE_GIFT);
        }

        freeGiftButton.interactable = ticks <= 0;
    }

    public void OnPressFreeGift()
    {
        if (lockAllButtons)
        {
            return;
        }

        OnClickSound();

        StopLovePointAnim();
        SingletonMonoBehaviour<RewardMgr>.Instance.GetFreeGift();

        ((GatyaSubPanel)subPanels[(int)ResultSubPanelEnum.Gatya]).SetCurrentDirectionType(false);
        // The free gift sets the gatya direction flag to false, while a paid gatya sets it to
        // true. Main is closed before Gatya opens, so latestOpenSubPanel ends at Gatya.
        this.CloseSubPanel((int)ResultSubPanelEnum.Main);
        this.OpenSubPanel((int)ResultSubPanelEnum.Gatya);
    }

    [SerializeField]
    RectTransform gatyaParent;
	[SerializeField]
	Text gatyaText;
    [SerializeField]
	Button gatyaButton;

    void initGatya()
    {
		SetGatyaButtonVisible();
    }

    public void SetGatyaButtonVisible()
    {
		int currentLovePoint = SingletonMonoBehaviour<ScoreMgr>.Instance.CurrentLovePoint;
		
		bool canGatya = currentLovePoint >= RewardMgr.GatyaCost;
		gatyaButton.interactable = canGatya;

        SingletonMonoBehaviour<LocalizeMgr>.Instance.SetFont(gatyaText);

		if (canGatya)
		{
			gatyaText.text = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(DSSLocalize.LocalizeKey.RESULT_SR_GIFT);
		}
		else
		{
			// The shortfall is formatted into the text; for example, it would be 180 if 120 points
			// were held against a cost of 300.
			int dif = RewardMgr.GatyaCost - currentLovePoint;
            
			string key = SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(DSSLocalize.LocalizeKey.RESULT_SR_GIFT_REMAIN);
            key = string.Format(key, dif);

			gatyaText.text = key;
		}
    }

    public void OnPressGatya()
    {
        if (lockAllButtons)
        {
            return;
        }

        OnClickSound();

        StopLovePointAnim();
        SingletonMonoBehaviour<RewardMgr>.Instance.OnDoGatya();
		SetGatyaButtonVisible();
		// Showing the balance with an add of zero also marks the text as flushed, so the animation
		// stopped above cannot later overwrite it with the total from before the gatya.
		SetLovePoint(SingletonMonoBehaviour<ScoreMgr>.Instance.CurrentLovePoint, 0);

        ((GatyaSubPanel)subPanels[(int)ResultSubPanelEnum.Gatya]).SetCurrentDirectionType(true);
        this.CloseSubPanel((int)ResultSubPanelEnum.Main);
        this.OpenSubPanel((int)ResultSubPanelEnum.Gatya);
    }
    
    public void OnPressBackTitle()
    {
        if (lockAllButtons)
        {
            return;
        }

        OnClickSound();
        SingletonMonoBehaviour<GameMgr>.Instance.OnInitTitle();
    }

    public void OnPressShareVideoButton()
    {
        if (lockAllButtons)
        {
            return;
        }

        StopLovePointAnim();

        Debug.Log("share Everyplay");
        SingletonMonoBehaviour<EveryPlayMgr>.Instance.ShowShareModal();

    }

    public void OnPressShareSNS()
    {
        if (lockAllButtons)
        {
            return;
        }

        StopLovePointAnim();

        Debug.Log("share SNS");
        // The distance is formatted to two decimals, so 1234.5 becomes 1234.50.
        SingletonMonoBehaviour<SNSMgr>.Instance.ShareSNS(
                SingletonMonoBehaviour<ScoreMgr>.Instance.PathedDistance.ToString("0.00"), 
                SingletonMonoBehaviour<ScreenShotMgr>.Instance.GetDefaultTexturePath()
            );
    }

    public void OnPressRetry()
    {
        if (lockAllButtons)
        {
            return;
        }

        OnClickSound();

        SingletonMonoBehaviour<GameMgr>.Instance.RetryResult();
    }

    //レビュー用。
    void initReviewSubPanel()
    {
        //レビュー状態を確認。
        if (this.checkShowReview())
        {
            // Pausing before opening the review prompt makes startResultDirection, which waits for
            // the end of the frame, skip the direction until the prompt resumes it.
            PauseResultDirection();
            this.OpenSubPanel((int)ResultSubPanelEnum.Review);
        }
    }

    public void OnPressReviewButton(SaveMgr.ReviewState state)
    {
        // The chosen state is saved before acting on it, and only Reviewed opens the review page.
        SingletonMonoBehaviour<SaveMgr>.Instance.SaveReviewState(state);

        switch (state)
        {
            case SaveMgr.ReviewState.Reviewed:
                SingletonMonoBehaviour<UtilityMgr>.Instance.NavigateReviewPage();
                break;
        }
        
        // Undoes the pause taken in initReviewSubPanel; the direction restarts only if no other
        // pause is still outstanding.
        ResumeResultDirection();
        this.CloseSubPanel((int)ResultSubPanelEnum.Review);
    }

    private bool checkShowReview()
    {
        //レビューしたか。 No or Later?
        SaveMgr.ReviewState state = SingletonMonoBehaviour<SaveMgr>.Instance.LoadReviewState();
        int playedCount = SingletonMonoBehaviour<SaveMgr>.Instance.LoadPlayCount();

        switch (state)
        {
            case SaveMgr.ReviewState.None:
            case SaveMgr.ReviewState.AskLater:
                //N=(プレイ回数) -5
                //    if(N<0)R=False
                //    
                //    if(N%10=0)R=True
                //    if(N%10!=0)R=False
                playedCount -= ReviewPanelShowFirstCount;
                // Traced: 3 plays gives -2 and returns false, 5 gives 0 and returns true, 12 gives
                // 7 and returns false, and 15 gives 10 and returns true.
                if (playedCount < 0)
                {
                    return false;
                }

                return playedCount % ReviewPanelShowCountInterval == 0;

            case SaveMgr.ReviewState.Reviewed:
            default:
                return false;
        }
    }

    bool isPauseResultDirection = false;
    int pauseRequestCount = 0;
    IEnumerator startResultDirection()
    {
        // Waiting for the end of the frame lets OnOpen and the sub-panel setup finish first. Each
        // run opens the direction panel and dequeues exactly one entry.
        yield return new WaitForEndOfFrame();

        if (!isPauseResultDirection && ((ResultDirection)subPanels[(int)ResultSubPanelEnum.ResultDirection]).HasDirection())
        {
            this.OpenResultDirection();
            ((ResultDirection)subPanels[(int)ResultSubPanelEnum.ResultDirection]).DequeueDirection();
        }
    }

    void OpenResultDirection()
    {
        this.OpenSubPanel((int)ResultSubPanelEnum.ResultDirection);
    }

    public void CloseResultDirection()
    {
        this.CloseSubPanel((int)ResultSubPanelEnum.ResultDirection);
        // Needed because CloseSubPanel never updates latestOpenSubPanel.
        latestOpenSubPanel = ResultSubPanelEnum.Main;
    }

    public void EnQueueResultDirection(List<ResultDirectionType> list)
    {
        ((ResultDirection)subPanels[(int)ResultSubPanelEnum.ResultDirection]).EnqueueDirection(list);
    }

    public void PauseResultDirection()
    {
        isPauseResultDirection = true;
        // Pauses nest: two calls need two resumes before the direction can continue.
        pauseRequestCount++;
    }

    public void ResumeResultDirection()
    {
        pauseRequestCount--;

        // The counter is not floored, so resuming more often than pausing drives it below zero.
        if (pauseRequestCount <= 0)
        {
            isPauseResultDirection = false;

            // Restarts the coroutine only when a direction is waiting, so a resume with an empty
            // queue opens nothing.
            if (((ResultDirection)subPanels[(int)ResultSubPanelEnum.ResultDirection]).HasDirection())
            {
                StartCoroutine(startResultDirection());
            }
        }
    }
}
