/*
 * Base for GUI panels: open, close and back-key hooks for subclasses, plus a button click sound.
 */
using UnityEngine;

public class GUIPanelBase : MonoBehaviour
{
    public virtual void OnOpen()
    {

    }

    public virtual void OnClose()
    {

    }

    public virtual void OnBackKeyDown()
	{
	}

    protected virtual void OnClickSound()
    {
        SoundEffectMgr.Instance.Set(SEType.Button);
    }
}
