/*
 * Switches a stage button between its looks. Each call first hides the decide mark, the selectable
 * mark and the price, and resets the tint to white. It then turns on what the new state uses: the
 * price for Locked, the price plus a grey tint for NotBuy, the selectable mark for UnLocked and
 * the decide mark for Choice. The state is recorded last.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageDecideButton : MonoBehaviour
{
    public StageButtonState state { get; private set; }
    [SerializeField] private Image DecideImage;
    [SerializeField] private Image SelectableImage;
	[SerializeField] private Text PriceText;

    public void SetPriceText(string str) {
		PriceText.text = str;
	}

    public void SetButtonState(StageButtonState nextState)
    {
        DecideImage.gameObject.SetActive(false);
        SelectableImage.gameObject.SetActive(false);
        PriceText.gameObject.SetActive(false);
		GetComponent<Image>().color = Color.white;

        switch (nextState)
        {
            case StageButtonState.Locked:
                PriceText.gameObject.SetActive(true);
                break;
            case StageButtonState.UnLocked:
                SelectableImage.gameObject.SetActive(true);
                break;
            case StageButtonState.Choice:
                DecideImage.gameObject.SetActive(true);
                break;
            case StageButtonState.NotBuy:
                PriceText.gameObject.SetActive(true);
                GetComponent<Image>().color = Color.gray;
                break;
			
        }

        state = nextState;
    }

}
