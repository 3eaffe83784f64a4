/*
 * Shows a decide button in one of four looks by hiding all four child visuals, enabling only the
 * one tied to the requested state, and then recording that state. Start puts it in Unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDecideButton : MonoBehaviour {

    [SerializeField] private Text buttonText;
    [SerializeField] private GameObject lockedCannotBuy;
    [SerializeField] private Image SelectableImage;
    [SerializeField] private Image DecidedImage;

    public DecideButtonState state { get; private set; }

    private void Start() {
        this.SetButtonState(DecideButtonState.Unlocked);
    }

    public void SetText(string str) {
        this.buttonText.text = str;
    }

    public void SetButtonState(DecideButtonState nextState) {

        // Everything is hidden first so that only one visual stays on; a state outside the switch
        // leaves all four hidden.
        this.buttonText.gameObject.SetActive(false);
        this.lockedCannotBuy.gameObject.SetActive(false);
        this.SelectableImage.gameObject.SetActive(false);
        this.DecidedImage.gameObject.SetActive(false);

        switch (nextState) {
            case DecideButtonState.LockedCanBuy:
                // Only this look shows buttonText, so text set through SetText is visible only in
                // the locked-can-buy state.
                this.buttonText.gameObject.SetActive(true);
                break;
            case DecideButtonState.LockedCannnotBuy:
                this.lockedCannotBuy.gameObject.SetActive(true);
                break;
            case DecideButtonState.Unlocked:
                this.SelectableImage.gameObject.SetActive(true);
                break;
            case DecideButtonState.Decided:
                this.DecidedImage.gameObject.SetActive(true);
                break;
        }

        this.state = nextState;

    }
}
