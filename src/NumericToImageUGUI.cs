/*
 * Shows a non-negative number with one sprite image per digit, with image 0 as the ones place.
 * Both SetNumber overloads clamp the value to what the images can hold and turn it into a decimal
 * string. They then read that string from its last character, giving each image either its digit
 * or an empty string. Set1Digit then picks a sprite for the image or hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumericToImageUGUI : MonoBehaviour
{
	[SerializeField]private Image[] digitImages;
    [SerializeField]private bool ShowZeroDigits;
	[SerializeField] private Sprite[] numberSprites;

	public void SetNumber(int num) 
	{
		// With three images, 1234 clamps to 999 and -5 clamps to 0.
		num = Mathf.Clamp(num, 0, (int)Mathf.Pow(10, digitImages.Length) - 1);

		var numStr = num.ToString();

		for(int i=0;i < digitImages.Length;i++) {
			string digStr = string.Empty;
			if(numStr.Length - 1 - i >= 0) {
				digStr = numStr.Substring(numStr.Length - 1 -i, 1);
			}
			Set1Digit(digitImages[i], digStr ,ShowZeroDigits);
		}
	}

	public void SetNumber(float num, int showDecimalNum)
	{
		// The value is scaled by the number of decimal places and truncated, so 1.2345 with 3
		// places becomes 1234.
		var showNum = (int)(num * Mathf.Pow(10, showDecimalNum));
		showNum = Mathf.Clamp(showNum, 0, (int)Mathf.Pow(10, digitImages.Length) - 1);

		var numStr = showNum.ToString();
		for(int i=0;i < digitImages.Length;i++) {
			string digStr = string.Empty;
			if(numStr.Length - 1 - i >= 0) {
				digStr = numStr.Substring(numStr.Length - 1 -i, 1);
			}

			// 小数点以下は0でも表示する
			bool forceShowZero = false;
			// Below 1, zeros up to the ones place stay visible: 0.5 with 3 places gives 500, and
			// image 3 shows a forced 0, reading 0500.
			if(num < 1 && i <= showDecimalNum) {
				forceShowZero = true;
			}
			Set1Digit(digitImages[i], digStr, ShowZeroDigits || forceShowZero);
		}
	}

	void Set1Digit(Image digit1Image, string digitStr, bool showZero) {
		int digNum = 0;
		if((digitStr) != string.Empty) {
			digNum = int.Parse(digitStr);
		}
		if((digitStr) != string.Empty) {
			digit1Image.gameObject.SetActive(true);
			// numberSprites is indexed by the digit's value, so it needs entries for 0 to 9.
			digit1Image.sprite = numberSprites[digNum];
		} else if(!showZero) {
			digit1Image.gameObject.SetActive(false);
		} else {
			digit1Image.gameObject.SetActive(true);
			digit1Image.sprite = numberSprites[0];
		}
	}

	
}
