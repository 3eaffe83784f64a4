/*
 * On the first open, one card per bike and per rider is built into each picker. Every open then
 * refreshes their lock flags, scrolls each picker to the last-used index and, a frame later, sets
 * both decide buttons. A selection from a picker updates that picker's current card and button,
 * and a decide saves the index and respawns the player.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Title sub panel choosing the bike and the rider, each in its own picker with its own decide
/// button.
/// </summary>
public class DriverSubPanel : SubPanelBase
{
    [SerializeField] private Picker.PickerScrollRect PlayerScrollRect;
    [SerializeField] private Picker.PickerLayoutGroup PlayerLayoutGroup;
    [SerializeField] private PlayerDecideButton PlayerDecideBtn;

    [SerializeField] private Picker.PickerScrollRect HumanScrollRect;
    [SerializeField] private Picker.PickerLayoutGroup HumanLayoutGroup;
    [SerializeField] private PlayerDecideButton HumanDecideBtn;

    [SerializeField] private PlayerParamItem ItemPrefab;

    /// <summary>
    /// Set only when a picker reports a selection; UpdateButton and Decide read it, so a card must
    /// be selected before either runs.
    /// </summary>
    private PlayerParamItem currentPlayerItem;
    private PlayerParamItem currentHumanItem;

    /// <summary>
    /// Cards are built once; later opens reuse them and only refresh locks, scroll and buttons.
    /// </summary>
    private bool initialized = false;

    public override void OnOpen()
    {
        base.OnOpen();

        PlayerParamMgr param = PlayerParamMgr.Instance;
        if (!this.initialized)
        {
            this.initialized = true;
            // Children are added in index order, so child i of a layout group is card i, which
            // ScrollTo relies on.
            for (int i = 0; i < param.GetPlayerParamCount(); i++)
            {
                this.AddItemToPicker(this.PlayerScrollRect, this.PlayerLayoutGroup, param.GetPlayerInfo(i), i);
            }
            for (int i = 0; i < param.GetHumanParamCount(); i++)
            {
                this.AddItemToPicker(this.HumanScrollRect, this.HumanLayoutGroup, param.GetHumanInfo(i), i);
            }
        }

        // Unlocks may have come since the last open (pickups, the gacha, the debug panel).
        this.UpdateLockState(this.PlayerLayoutGroup, false);
        this.UpdateLockState(this.HumanLayoutGroup, true);

        this.ScrollTo(this.PlayerScrollRect, this.PlayerLayoutGroup, SaveMgr.Instance.LoadLastUsedPlayer());
        this.ScrollTo(this.HumanScrollRect, this.HumanLayoutGroup, SaveMgr.Instance.LoadLastUsedHuman());

        // PlayerDecideButton.Start sets Unlocked on the first open, so the states are set again
        // a frame later.
        this.StartCoroutine(this.coroutineUpdateButtonsLater());
    }

    private IEnumerator coroutineUpdateButtonsLater()
    {
        yield return null;
        this.UpdateButton(false);
        this.UpdateButton(true);
    }

    private void AddItemToPicker(Picker.PickerScrollRect scrollRect, Picker.PickerLayoutGroup layoutGroup, PlayerParamInfo info, int index)
    {
        var item = GameObject.Instantiate(this.ItemPrefab);
        // Written on the info object from PlayerParamMgr's array itself, which carries the index
        // to UpdateButton and Decide.
        info.Index = index;
        item.SetInfo(info);

        item.transform.SetParent(layoutGroup.gameObject.transform);
        // SetParent keeps the world pose by default, so the local pose is reset to sit the card at
        // the group's origin.
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;
        // Lets the picker take in the new child.
        scrollRect.UpdateLayout();
    }

    private void UpdateLockState(Picker.PickerLayoutGroup layoutGroup, bool isHuman)
    {
        foreach (Transform child in layoutGroup.transform)
        {
            var item = child.GetComponent<PlayerParamItem>();
            // Locked is the inverse of IsUnlocked, where index 0 always counts as unlocked;
            // ApplyInfo then redraws the card.
            item.info.Locked = !this.IsUnlocked(item.info.Index, isHuman);
            item.ApplyInfo();
        }
    }

    private void ScrollTo(Picker.PickerScrollRect scrollRect, Picker.PickerLayoutGroup layoutGroup, int index)
    {
        // The saved index must be below the child count, or GetChild throws.
        var pickerItem = layoutGroup.transform.GetChild(index).GetComponent<Picker.PickerItem>();
        scrollRect.ScrollTo(pickerItem, false);
    }

    public void OnSelectPlayerItem(GameObject obj)
    {
        this.currentPlayerItem = obj.GetComponent<PlayerParamItem>();
        SoundEffectMgr.Instance.Set(SEType.TITLE_SWIPE);
        this.UpdateButton(false);
    }

    public void OnSelectHumanItem(GameObject obj)
    {
        this.currentHumanItem = obj.GetComponent<PlayerParamItem>();
        SoundEffectMgr.Instance.Set(SEType.TITLE_SWIPE);
        this.UpdateButton(true);
    }

    private void UpdateButton(bool isHuman)
    {
        // For example, with rider 2 in use, card 2 reads Decided, an unlocked card 3 reads
        // Unlocked, and a locked card reads LockedCannnotBuy.
        int index = (isHuman ? this.currentHumanItem : this.currentPlayerItem).info.Index;
        int lastUsed = isHuman ? SaveMgr.Instance.LoadLastUsedHuman() : SaveMgr.Instance.LoadLastUsedPlayer();
        var button = isHuman ? this.HumanDecideBtn : this.PlayerDecideBtn;

        if (index == lastUsed)
        {
            button.SetButtonState(DecideButtonState.Decided);
        }
        else if (this.IsUnlocked(index, isHuman))
        {
            button.SetButtonState(DecideButtonState.Unlocked);
        }
        else
        {
            button.SetButtonState(DecideButtonState.LockedCannnotBuy);
        }
    }

    public void OnPressDecidePlayer()
    {
        this.Decide(false);
    }

    public void OnPressDecideHuman()
    {
        this.Decide(true);
    }

    /// <summary>
    /// Only an unlocked card other than the one in use is saved, then the player is respawned at the
    /// start with it.
    /// </summary>
    private void Decide(bool isHuman)
    {
        var item = isHuman ? this.currentHumanItem : this.currentPlayerItem;
        int index = item.info.Index;
        int lastUsed = isHuman ? SaveMgr.Instance.LoadLastUsedHuman() : SaveMgr.Instance.LoadLastUsedPlayer();
        // The card in use or a locked card does nothing.
        if (index == lastUsed || !this.IsUnlocked(index, isHuman))
        {
            return;
        }

        if (isHuman)
        {
            SaveMgr.Instance.SaveLastUsedHuman(index);
        }
        else
        {
            SaveMgr.Instance.SaveLastUsedPlayer(index);
        }
        // Run after the save, so the card now reads Decided.
        this.UpdateButton(isHuman);
        item.StartFlash();
        SoundEffectMgr.Instance.Set(SEType.TITLE_DESIDE);

        // Rebuilds the bike and rider from the saved indices, so the save above must come first.
        PlayerMgr.Instance.SetupPlayerMgr();
    }

    private bool IsUnlocked(int index, bool isHuman)
    {
        return isHuman ? PlayerMgr.Instance.GetDriverUnlock(index) : PlayerMgr.Instance.GetPlayerUnlock(index);
    }
}
