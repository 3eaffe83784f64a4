/*
 * Declares an empty panel type deriving from SubPanelBase, adding nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditSubPanel : SubPanelBase
{
    public CreditSubPanel()
    {
    }
}
