/*
 * In-game HUD that shows distance, best score, love points and a speedometer needle, and hosts the
 * pause sub-panel. The on-screen drift, left and right buttons only set flags; Update copies those
 * flags into InputMgr on every frame, so a press is seen from the next Update onward. Touch
 * steering shows an arrow on the side of the drag. A banner for a found query or item runs as a
 * chain of iTween callbacks named by string: scale in, spawn an AchieveText, then a delayed scale
 * out that destroys that same text.
 */
using UnityEngine;

public class GamePanel : GUIPanel
{
    [SerializeField]
    NumericToImageUGUI distanceImageNum;

    [SerializeField]
    GameObject SpeedNeedle;

    [SerializeField]
	GameObject VirtualPad;

    [SerializeField]
    NumericToImageUGUI lovePointText;

    [SerializeField]
    NumericToImageUGUI bestScoreText;

    [SerializeField]
    GameObject findQuery;

    [SerializeField]
    AchieveText achieveTextPrefab;

    /// <summary>
    /// Holds the most recently spawned banner text so that OnClose can destroy it if the panel
    /// closes mid-banner; each new banner overwrites it.
    /// </summary>
    AchieveText currentFindQueryText;

    public override void OnOpen()
    {
        base.OnOpen();
        this.SetSpeed(0);
        this.SetDistance(0);

        float bestScore = SingletonMonoBehaviour<ScoreMgr>.Instance.GetBestScore();
        this.SetBestScore(bestScore);

        this.initPausePanel();

        // Clears the button flags so that a button held while the panel last closed does not leave
        // its key pressed on the next Update.
        isDriftButtonDown = false;
        isRightButtonDown = false;
        isLeftButtonDown = false;

        findQuery.SetActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
        if (currentFindQueryText)
        {
            Destroy(currentFindQueryText.gameObject);
        }
    }

    public void SetDistance(float dis)
    {
        distanceImageNum.SetNumber(dis, 3);
    }

    public void SetLovePoint(int point)
    {
        lovePointText.SetNumber(point);
    }

    public void SetBestScore(float dis)
    {
        bestScoreText.SetNumber(dis, 3);
    }

    public void SetSpeed(float speed)
    {
        //もとがキロなので元のメーターに合わせるためにスピードを２倍する。

        speed = speed * 2;

        // The cap is drawn again on every call, so at high speed the needle jitters between 117
        // and 123 before the angle is doubled. For example, a speed of 50 doubles to 100, stays
        // under the cap and gives -200 degrees; a speed of 70 doubles to 140 and is clamped to the
        // random cap.
        float randomMaxAngle = UnityEngine.Random.Range(117f, 123f);

        speed = Mathf.Clamp(speed, 0f, randomMaxAngle);

        float angle = -speed * 2f;

        SpeedNeedle.transform.localEulerAngles = new Vector3(0f, 0f, angle);

    }

    bool isDriftButtonDown;
    public void DriftButtonDown()
    {
        isDriftButtonDown = true;
    }

    public void DriftButtonUp()
    {
        isDriftButtonDown = false;
    }


    /// <summary>
    /// Runs every frame whether or not a button changed, so InputMgr always sees the current held
    /// state of all three keys.
    /// </summary>
    void Update()
    {
        SingletonMonoBehaviour<InputMgr>.Instance.SetKey(InputKey.Drift, isDriftButtonDown);
        SingletonMonoBehaviour<InputMgr>.Instance.SetKey(InputKey.Left, isLeftButtonDown);
        SingletonMonoBehaviour<InputMgr>.Instance.SetKey(InputKey.Right, isRightButtonDown);
    }

    bool isRightButtonDown;
    bool isLeftButtonDown;

    public void LeftButtonDown()
    {
        isLeftButtonDown = true;
    }

    public void LeftButtonUp()
    {
        isLeftButtonDown = false;
    }

    public void RightButtonDown()
    {
        isRightButtonDown = true;
    }

    public void RightButtonUp()
    {
        isRightButtonDown = false;
    }

    [SerializeField]
    GameObject leftArrow;
    [SerializeField]
    GameObject rightArrow;

    public void OnHandleStart(Touch t)
    {
        rightArrow.SetActive(false);
        leftArrow.SetActive(false);
    }

    public void OnHandleEnd()
    {
        rightArrow.SetActive(false);
        leftArrow.SetActive(false);
    }

    public void OnHandleUpdate(Touch t, float delta)
    {
        GameObject go;
        // A delta of exactly zero takes the else branch and shows the left arrow.
        if (delta > 0)
        {
            rightArrow.SetActive(true);
            leftArrow.SetActive(false);
            go = rightArrow;
        }
        else
        {
            rightArrow.SetActive(false);
            leftArrow.SetActive(true);
            go = leftArrow;
        }

        // Only the visible arrow follows the touch; the hidden one keeps its last position.
        go.transform.position = t.position;
    }

    [SerializeField]
    PauseSubPanel pausePanel;

    void initPausePanel()
    {
        pausePanel.OnOpenParentPanel();
    }

    public void OnPressPauseButton()
    {
        // When GameMgr refuses a pause, nothing happens at all, not even the click sound.
        if (SingletonMonoBehaviour<GameMgr>.Instance.CheckCanPause())
        {
            SingletonMonoBehaviour<GameMgr>.Instance.StartPause();
            pausePanel.OnOpen();
            OnClickSound();
        }
    }

    public void OnPressRetryButton()
    {
        SingletonMonoBehaviour<GameMgr>.Instance.RetryInGame();
        OnClickSound();
    }

    public void ShowFindQuery()
    {
        findQuery.SetActive(true);
        // iTween finds the update and complete handlers by method name on this GameObject, so
        // renaming them breaks the banner without a compile error. The banner's Y scale goes from
        // 0 to 1 over 0.5 seconds.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "updateFadeFindQuery", "oncomplete", "completeFadeInFindQuery"));
    }

    void updateFadeFindQuery(float val)
    {
        findQuery.transform.localScale = new Vector3(1, val, 1);
    }

    void completeFadeInFindQuery()
    {
        currentFindQueryText = Instantiate<AchieveText>(achieveTextPrefab);
        currentFindQueryText.transform.parent = findQuery.transform;
        // Zeroing the local position after reparenting centres the text on the banner.
        currentFindQueryText.transform.localPosition = Vector3.zero;
        currentFindQueryText.SetText(SingletonMonoBehaviour<LocalizeMgr>.Instance.GetWord(DSSLocalize.LocalizeKey.ACHIEVE_FIND_QUERY_30));
        currentFindQueryText.StartAnim(null);

        // The scale-out waits for the text animation plus half a second. For example, with
        // TotalAnimTime at 2 seconds it starts 2.5 seconds after the fade-in completes and ends at
        // 3.0. The text is passed as the completion parameter so the matching handler receives
        // this instance.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "delay", currentFindQueryText.TotalAnimTime + 0.5f, "onupdate", "updateFadeFindQuery", "oncomplete", "completeFadeOutFindQuery", "oncompleteparams", currentFindQueryText));
    }

    // Each fade-out destroys the text it was started for, so a later find's text stays.
    void completeFadeOutFindQuery(AchieveText text)
    {
        if(text)
        {
            Destroy(text.gameObject);
        }
        findQuery.SetActive(false);
    }

    public void ShowFindBikeorHuman(string itemName)
    {
        findQuery.SetActive(true);
        // The item name travels as the completion parameter, so the fade-in handler receives the
        // string to display.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", 1,
            "time", 0.5f,
            "onupdate", "updateFadeFindBikeorHuman",
            "oncomplete", "completeFadeInFindBikeorHuman",
            "oncompleteparams", itemName));
    }

    void updateFadeFindBikeorHuman(float val)
    {
        findQuery.transform.localScale = new Vector3(1, val, 1);
    }

    /// <summary>
    /// Same sequence as the query banner, except that the caller's string is shown as given instead
    /// of a localized word.
    /// </summary>
    void completeFadeInFindBikeorHuman(string itemName)
    {
        currentFindQueryText = Instantiate<AchieveText>(achieveTextPrefab);
        currentFindQueryText.transform.parent = findQuery.transform;
        currentFindQueryText.transform.localPosition = Vector3.zero;
        currentFindQueryText.SetText(itemName);
        currentFindQueryText.StartAnim(null);

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1,
            "to", 0,
            "time", 0.5f,
            "delay", currentFindQueryText.TotalAnimTime + 0.5f,
            "onupdate", "updateFadeFindBikeorHuman",
            "oncomplete", "completeFadeOutFindBikeorHuman",
            "oncompleteparams", currentFindQueryText
        )
        );
    }

    void completeFadeOutFindBikeorHuman(AchieveText text)
    {
        if (text)
        {
            Destroy(text.gameObject);
        }
        // Hides the banner frame once the text has been destroyed.
        findQuery.SetActive(false);
    }
}
