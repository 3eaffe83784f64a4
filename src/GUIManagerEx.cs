/*
 * Ties UI panels to game states: each state's init hook runs the base behaviour and then opens
 * that state's panel (TitlePanel, GamePanel, ResultPanel), and the matching end hook closes it
 * again.
 */
using UnityEngine;

public class GUIManagerEx : GUIManagerBase<GUIManagerEx>
{
    /// <summary>
    /// Only defers to the base start.
    /// </summary>
    protected override void Start ()
    {
        base.Start ();
    }

    protected override void InitTitle ()
    {
        base.InitTitle ();

        Debug.Log ("TitlePanelOpen Start-------------------------");
        Open<TitlePanel>();
        Debug.Log ("TitlePanelOpen End-------------------------");
    }

    protected override void  EndTitle ()
    {
        base.EndTitle ();

        Close<TitlePanel>();
    }

    protected override void  InitInGame ()
    {
        base.InitInGame ();
        Open<GamePanel>();
    }

    protected override void  EndInGame ()
    {
        base.EndInGame ();

        Close<GamePanel>();
    }

    protected override void  InitResult ()
    {
        base.InitResult ();
        Open<ResultPanel>();
    }

    protected override void  EndResult ()
    {
        base.EndResult ();
        Close<ResultPanel>();
    }
}
