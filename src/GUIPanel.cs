/*
 * A GUI panel that can close itself through the shared GUI manager.
 */
using UnityEngine;

[System.Serializable]
public class GUIPanel : GUIPanelBase
{
    protected void CloseSelf()
    {
        GUIManagerEx.Instance.Close(this);
    }
}
