/*
 * Hosts the option screen's child panels: opening hides every child through OnOpenParentPanel,
 * then shows Main.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionSubPanel : SubPanelBase {

    [SerializeField] private SubPanelBase[] subPanels;

    public override void OnOpen() {
        base.OnOpen();

        this.initSubPanels();
    }

    private void initSubPanels() {
        foreach(var p in this.subPanels) {
            p.OnOpenParentPanel();
        }

        this.OpenSubPanel((int)OptionSubPanelEnum.Main);
    }


    public void OpenSubPanel(int index) {
        var p = this.subPanels[index];

        p.OnOpen();
    }

    public void CloseSubPanel(int index) {
        var p = this.subPanels[index];
        p.OnClose();
    }

    /// <summary>
    /// Each value is cast to an index into subPanels, so the inspector order of subPanels must
    /// match Main, SerialID, Credit.
    /// </summary>
    public enum OptionSubPanelEnum {
        Main,
        SerialID,
        Credit,
    }
}
