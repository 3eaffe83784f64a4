/*
 * Collects every GUIPanelBase under the manager once in Awake, closed ones included, and opens or
 * closes them by type; a panel is active while open, OnOpen runs after it is activated and OnClose
 * before it is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIManagerBase<T> : ManagerBase<T> where T : MonoBehaviour
{
    List<GUIPanelBase> panels;

    protected override void Awake()
    {
        base.Awake();
        // Closed panels are inactive children, so they are collected with includeInactive.
        panels = new List<GUIPanelBase>(GetComponentsInChildren<GUIPanelBase>(true));
    }

    protected override void Start()
    {
        base.Start();
        // A panel left active in the scene (the debug panel) is opened here.
        foreach (GUIPanelBase panel in panels)
        {
            if (panel.gameObject.activeSelf)
            {
                panel.OnOpen();
            }
        }
    }

    /// <summary>
    /// Returns the first panel that is P or derives from P, in child order; with none it gives
    /// null, and Open or Close then throws on it.
    /// </summary>
    public P GetPanel<P>() where P : GUIPanelBase
    {
        foreach (GUIPanelBase panel in panels)
        {
            if (panel is P)
            {
                return (P)panel;
            }
        }
        return null;
    }

    public void Open<P>() where P : GUIPanelBase
    {
        P panel = GetPanel<P>();
        panel.gameObject.SetActive(true);
        panel.OnOpen();
    }

    public void Close<P>() where P : GUIPanelBase
    {
        Close(GetPanel<P>());
    }

    public void Close(GUIPanelBase panel)
    {
        panel.OnClose();
        panel.gameObject.SetActive(false);
    }
}
