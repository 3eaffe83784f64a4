/*
 * Review prompt whose three buttons each pass a different SaveMgr.ReviewState to
 * ResultPanel.OnPressReviewButton, which handles the choice.
 */
using UnityEngine;

public class ReviewSubPanel : SubPanelBase {

    public void OnPressDoReview() {
        GUIManagerEx.Instance.GetPanel<ResultPanel>().OnPressReviewButton(SaveMgr.ReviewState.Reviewed);
    }

    public void OnPressAskMeLator() {
        GUIManagerEx.Instance.GetPanel<ResultPanel>().OnPressReviewButton(SaveMgr.ReviewState.AskLater);
    }

    public void OnPressNeverAsk() {
        GUIManagerEx.Instance.GetPanel<ResultPanel>().OnPressReviewButton(SaveMgr.ReviewState.NeverAsk);
    }
}
