/*
 * Base for child panels. IsOpen follows whether the GameObject is set active, OnOpenParentPanel
 * resets a child to hidden and centred, and OnClickSound plays the shared button effect.
 */
using UnityEngine;

public class SubPanelBase : MonoBehaviour {

    public bool IsOpen { get; private set; }

    public virtual void OnOpenParentPanel() {
        this.IsOpen = false;
        this.gameObject.SetActive(false);
        this.transform.localPosition = Vector3.zero;
    }

    public virtual void OnCloseParentPanel() {
    }

    public virtual void OnOpen() {
        this.IsOpen = true;
        this.gameObject.SetActive(true);
    }

    public virtual void OnClose() {
        this.IsOpen = false;
        this.gameObject.SetActive(false);
    }

    protected void OnClickSound() {
        SoundEffectMgr.Instance.Set(SEType.Button);
    }


}
