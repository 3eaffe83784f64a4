/*
 * Runs the stage picker. On its first open it builds one StageItem per stage into a picker scroll
 * list; on later opens it reselects the last played stage. Either way it scrolls to that stage and
 * shows the player's love points. Selecting an item fills in the name, the gauge from
 * GetStageGarekiRemoveRate, the price and the decide button state. Pressing the button either
 * switches stage or buys it, and OpenStage refreshes the item once a stage is unlocked.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class StageSubPanel : SubPanelBase {

    //プレハブから生成するため参照がない、生成する場所を知っている

    [SerializeField] private Picker.PickerScrollRect StageScrollRect;
    [SerializeField] private Picker.PickerLayoutGroup StageLayoutGroup;

    [SerializeField] private StageItem StageItemPrefab;

    [SerializeField] private Text StageNameText;

    [SerializeField] private Image Gauge;

    private StageItem currentStageItem;
    [SerializeField] private StageDecideButton StageDecideBtn;

    [SerializeField] private GameObject CompleteText;

    [SerializeField] private Text MyLPText;

    private const string StagePriceString = "LP:";

    /// <summary>
    /// Guards the one-time item build; OnUnLockStage also does nothing until it is set, because no
    /// items exist before then.
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// Item sizes for a vertical and for a horizontal picker; AddItemToPicker chooses between them
    /// by the scroll rect's layout axis.
    /// </summary>
    private readonly Vector2 verticalItemSize = new Vector2(60, 25);
    private readonly Vector2 horizontalItemSize = new Vector2(232, 233);

    public override void OnOpen() {
        base.OnOpen();

        this.DisplayLP();

        CompleteText.gameObject.SetActive(false);

        if (!this.initialized) {
            this.initialized = true;
            this.initStageItem();
        } else {
            this.UpdateStageInfo();
        }

        // Runs after either branch, so the list always lands on the saved last stage.
        this.ScrollStage(SaveMgr.Instance.LoadLastUsedPlayStage());
    }

    private void initStageItem() {


        // dispIndex always equals i here, since every stage is added.
        var dispIndex = 0;

        //テーブル参照
        for (int i = 0; i < GarekiMgr.Instance.GetStageGarekiCountsCount(); i++) {

            var info = new StageParamInfo();

            info.Name = GarekiMgr.Instance.GetStageName(i);
            info.Sprite = StageMgr.Instance.GetStageThumbnail(i);
            info.LockedSprite = StageMgr.Instance.GetStageLockThumbnail(i);
            info.LockState = this.CheckStageLockState(i);

            info.Index = i;
            info.DispIndex = dispIndex;

            this.AddStageItem(info);

            dispIndex++;
        }

    }



    private void AddStageItem(StageParamInfo stageInfo) {
        this.AddItemToPicker(this.StageScrollRect, this.StageLayoutGroup, stageInfo);
    }

    private StageLockState CheckStageLockState(int index) {
        // Lock state for building items comes from StageMgr, while OnSelectStageItem reads
        // SaveMgr.LoadStageUnlock.
        if (StageMgr.Instance.GetStageUnlock(index)) {
            return StageLockState.Unlock;
        }

        return StageLockState.Lock;
    }

    private void ScrollStage(int index) {
        Debug.Log("ScrollStage#Start");

        // Matches items by stage number rather than by child position, then scrolls to the child
        // index where the match was found. A number with no match leaves the scroll where it was.
        for (int i = 0; i < this.StageLayoutGroup.transform.childCount; i++) {
            var child = this.StageLayoutGroup.transform.GetChild(i).GetComponent<StageItem>();

            Debug.Log(child.GetStageNum());
            if (child.GetStageNum() == index) {
                this.ScrollTo(this.StageScrollRect, this.StageLayoutGroup, i);
                break;
            }
        }


    }

    private void ScrollTo(Picker.PickerScrollRect scrollRect, Picker.PickerLayoutGroup layoutGroup, int index) {
        Debug.Log("ScrollTo#Start");

        Transform target = layoutGroup.transform.GetChild(index);
        if (target != null) {
            var pickerItem = target.GetComponent<Picker.PickerItem>();
            scrollRect.ScrollTo(pickerItem, false);
        } else {
            Debug.Log("None");
        }

    }

    public void OnSelectStageItem(GameObject obj) {
        Debug.Log("OnSelectStageItem#Start");

        this.currentStageItem = obj.GetComponent<StageItem>();

        SoundEffectMgr.Instance.Set(SEType.TITLE_SWIPE);

        this.StageNameText.text = this.currentStageItem.GetStageName();

        this.Gauge.fillAmount = GarekiMgr.Instance.GetStageGarekiRemoveRate(this.currentStageItem.GetStageNum());
        // Only a rate of exactly 1 shows the complete label.
        if (Gauge.fillAmount == 1) {
            CompleteText.gameObject.SetActive(true);
        } else {
            CompleteText.gameObject.SetActive(false);
        }
        Debug.Log("#####" + this.Gauge.fillAmount + "#####");

        this.StageDecideBtn.SetPriceText(StagePriceString + RewardMgr.Instance.GetStagePrice(this.currentStageItem.GetStageNum()));

        // Unlocked stages show Choice if already the last played, else UnLocked. Locked stages
        // show Locked when love points cover the price (price 300 with 500 points), else NotBuy.
        if (SaveMgr.Instance.LoadStageUnlock(this.currentStageItem.GetStageNum()) == true) {
            if (SaveMgr.Instance.LoadLastUsedPlayStage() == this.currentStageItem.GetStageNum()) {
                this.StageDecideBtn.SetButtonState(StageButtonState.Choice);
            } else {
                this.StageDecideBtn.SetButtonState(StageButtonState.UnLocked);
            }
        } else {
            if (RewardMgr.Instance.GetStagePrice(this.currentStageItem.GetStageNum()) <= SaveMgr.Instance.LoadLovePoint()) {
                this.StageDecideBtn.SetButtonState(StageButtonState.Locked);
            } else {
                this.StageDecideBtn.SetButtonState(StageButtonState.NotBuy);
            }
        }

    }

    private void AddItemToPicker(Picker.PickerScrollRect scrollRect, Picker.PickerLayoutGroup layoutGroup, StageParamInfo info) {
        // まず、PickerItemを作って
        var go = GameObject.Instantiate(this.StageItemPrefab);
        go.SetInfo(info);
        var pickerItem = go.GetComponent<Picker.PickerItem>();

        var rt = pickerItem.GetComponent<RectTransform>();
        rt.sizeDelta = scrollRect.layout == RectTransform.Axis.Vertical ? this.verticalItemSize : this.horizontalItemSize;

        // LayoutGroupにくっつけて
        go.transform.SetParent(layoutGroup.gameObject.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        // レイアウト更新
        scrollRect.UpdateLayout();
        // PickerItemがまだ一つも無いと計算エラーになるので更新が気いてから移動
        scrollRect.ScrollTo(this.StageScrollRect.lastItemPosition, true);
    }

    public void OnPressStageChange() {
        int stageNum = this.currentStageItem.GetStageNum();

        this.ScrollStage(stageNum);

        Debug.Log("num:" + stageNum);

        // Only the UnLocked and Locked states act; pressing in Choice or NotBuy just scrolls back
        // to the current item.
        if (this.StageDecideBtn.state == StageButtonState.UnLocked) {

            GUIManagerEx.Instance.GetPanel<TitlePanel>().OpenFadeSubPanel();

            // Starts the stage switch as a coroutine on this panel, behind the fade panel just
            // opened, then marks the button Choice.
            base.StartCoroutine(DataBaseMgr.Instance.StageChange(stageNum));

            this.StageDecideBtn.SetButtonState(StageButtonState.Choice);
            SoundEffectMgr.Instance.Set(SEType.TITLE_DESIDE);

            this.OnClickSound();

            this.currentStageItem.StartFlash();

        } else if (this.StageDecideBtn.state == StageButtonState.Locked) {

            // Only the love point text is refreshed here; the button state is left as it was.
            DataBaseMgr.Instance.BuyStage(stageNum);
            this.DisplayLP();

        }

    }

    #region stageBuy

    private void DisplayLP() {
        MyLPText.text = SaveMgr.Instance.LoadLovePoint().ToString();
    }

    public void OpenStage(int num) {
        this.OnClickSound();
        SoundEffectMgr.Instance.EndLovePointGain();

        this.StageDecideBtn.SetButtonState(StageButtonState.UnLocked);

        // The unlock is saved before the item is refreshed, so OnSelectStageItem then reads it as
        // unlocked and sets the button to UnLocked or Choice.
        SaveMgr.Instance.SaveStageUnlock(num, true);

        this.OnUnLockStage(num);
    }

    private void OnUnLockStage(int index) {
        if (this.initialized == true) {
            for (int i = 0; i < this.StageLayoutGroup.transform.childCount; i++) {
                var child = this.StageLayoutGroup.transform.GetChild(i).GetComponent<StageItem>();

                // Items are matched by StageInfo.Index, the table index, and only the first match
                // is updated.
                if (child.StageInfo.Index == index) {
                    child.StageInfo.LockState = StageLockState.Unlock;
                    child.ApplyInfo();
                    this.OnSelectStageItem(child.gameObject);
                    break;
                }
            }
        }
    }

    private void UpdateStageInfo() {
        // Reselecting the last played stage refreshes the name, gauge and button from current save
        // data without rebuilding the items.
        int index = SaveMgr.Instance.LoadLastUsedPlayStage();

        for (int i = 0; i < this.StageLayoutGroup.transform.childCount; i++) {
            var child = this.StageLayoutGroup.transform.GetChild(i).GetComponent<StageItem>();

            if (child.StageInfo.Index == index) {

                this.OnSelectStageItem(child.gameObject);
                break;

            }
        }
    }


    #endregion
}


/// <summary>
/// Plain data passed into each StageItem; Locked is derived from LockState, and initStageItem
/// leaves GarekiRate unset.
/// </summary>
public class StageParamInfo {

    public Sprite Sprite;
    public Sprite LockedSprite;

    public string Name;

    public StageLockState LockState;

    public int Index;

    public int DispIndex;

    public float GarekiRate;

    public bool Locked {
        get {
            return this.LockState == StageLockState.Lock;
        }
    }
}
