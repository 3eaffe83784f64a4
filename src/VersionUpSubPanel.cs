/*
 * Both answers close this panel through TitlePanel's VersionUp slot; the yes answer then also
 * calls UtilityMgr.NavigateReviewPage.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionUpSubPanel : SubPanelBase {

    public void OnPressYES() {
        this.closeSelf();
        UtilityMgr.Instance.NavigateReviewPage();
    }

    public void OnPressNo() {
        this.closeSelf();
    }

    private void closeSelf() {
        GUIManagerEx.Instance.GetPanel<TitlePanel>().OnPressCloseSubPanelButton(
            (int)TitlePanel.SubPanelEmum.VersionUp
        );
    }
}
