/*
 * Lets the player submit a serial code. The text is posted to a server, and the JSON reply decides
 * whether to unlock driver and player index 1, unlock all of them, or report a bad code; a dialog
 * then shows the outcome. currentRequesting blocks a second send until a success, failure or
 * timeout callback clears it. The dialog's OK button runs any pending callback, which after
 * success returns to the option screen's Main child.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements.MiniJSON;

public class SerialIDSubPanel : SubPanelBase {
    private const string URL = "http://203.0.113.10/aur/public/api/dss/check_serial_code";

    /// <summary>
    /// Fetched again on each OnOpen from TitlePanel's Option child; CloseSelf depends on it being
    /// set.
    /// </summary>
    private OptionSubPanel parentPanel;

    [SerializeField] private InputField serialIDInput;

    private bool currentRequesting = false;

    /// <summary>
    /// Action to run when the dialog's OK is pressed; it is cleared before running, so it fires
    /// once.
    /// </summary>
    private Action onPressOKButton;

    [SerializeField] private GameObject Dialog;
    [SerializeField] private Text DialogText;

    public override void OnOpen() {
        base.OnOpen();

        this.parentPanel = GUIManagerEx.Instance.GetPanel<TitlePanel>().GetSubPanel(TitlePanel.SubPanelEmum.Option) as OptionSubPanel;

        initDialog();
    }

    public void OnPressSendButton() {
        // Empty input or a request already in flight is ignored, so double taps send only one
        // request.
        if(this.serialIDInput.text != String.Empty && !this.currentRequesting) {
            this.currentRequesting = true;
            this.requestSerialID(this.serialIDInput.text);
        }

    }

    private void requestSerialID(string id) {
        NKWWW www = new NKWWW(URL, this);

        www.AddField("ID", id);

        www.Request(
            delegate (WWW cmpl) {

            this.currentRequesting = false;

            this.onCompleteRequest(cmpl.text);

        },
            delegate (string fail) {

                this.currentRequesting = false;

                this.onFailRequest(fail);
            },
            delegate () {

                this.currentRequesting = false;

                this.onFailRequest("time out");
            }
        );
    }

    private void onCompleteRequest(string jsonStr) {
        Debug.Log("JOSN : " + jsonStr);

        // Reads the value and RegisterMethod keys from the reply object. Value "1" with
        // RegisterMethod "UnLockAll" unlocks everything, value "1" with any other method unlocks
        // index 1, and any other value shows the failure text.
        Dictionary<string, System.Object> dict = Json.Deserialize(jsonStr) as Dictionary<string, System.Object>;

        string resultCode = dict["value"].ToString();
        string registerMethod = dict["RegisterMethod"].ToString();

        Debug.Log("resister " + registerMethod);

        if (resultCode == "1") {
            if (registerMethod == "UnLockAll") {
                this.UnLockAll();
            } else { 
                this.UnLockOK();
            }
        } else {
            this.UnLockNG();
        }
    }

    /// <summary>
    /// Both failures and timeouts end here; the error text is not shown, only the no-connection
    /// message.
    /// </summary>
    private void onFailRequest(string error) {
        this.CannotConnect();
    }



    private void UnLockOK() {
        this.ShowDialog(LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.SERIAL_OK), delegate() {
            this.CloseSelf();
        });

        PlayerMgr.Instance.SetDriverUnlock(1);
        PlayerMgr.Instance.SetPlayerUnlock(1);
    }

    private void UnLockAll() {
        this.ShowDialog(LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.SERIAL_OK), delegate () {
            this.CloseSelf();
        });

        // Unlocks every driver index from 0 up to the human parameter count, then every player
        // index up to the player parameter count.
        for(int i = 0; i < PlayerParamMgr.Instance.GetHumanParamCount(); i++) {
            PlayerMgr.Instance.SetDriverUnlock(i);
        }

        for(int i = 0; i < PlayerParamMgr.Instance.GetPlayerParamCount(); i++) {
            PlayerMgr.Instance.SetPlayerUnlock(i);
        }
    }

    private void UnLockNG() {
        this.ShowDialog(LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.SERIAL_NG));
    }

    private void CannotConnect() {
        this.ShowDialog(LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.SERIAL_NOT_CONNECT));
    }


    #region Dialog
    private void initDialog() {
        this.Dialog.transform.localPosition = Vector3.zero;
        this.closeDialog();
    }

    private void ShowDialog(string str, Action OKCallback = null) {
        this.onPressOKButton += OKCallback;

        this.Dialog.SetActive(true);
        this.DialogText.text = str;


        LocalizeMgr.Instance.SetFont(this.DialogText);
    }

    private void closeDialog() {
        this.Dialog.SetActive(false);
    }



    public void OnPressDialogOKButton() {
        this.closeDialog();

        if (this.onPressOKButton != null) {
            Action callback = this.onPressOKButton;
            this.onPressOKButton = null;
            callback();
            // The click sound plays only when a callback was pending, as after a success, not
            // after an error dialog.
            this.OnClickSound();
        }
    }
    #endregion


    /// <summary>
    /// Returns to the option screen by closing the SerialID child and reopening Main.
    /// </summary>
    public void CloseSelf() {
        this.parentPanel.CloseSubPanel((int)OptionSubPanel.OptionSubPanelEnum.SerialID);
        this.parentPanel.OpenSubPanel((int)OptionSubPanel.OptionSubPanelEnum.Main);
    }


}
