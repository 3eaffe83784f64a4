/*
 * Sub-panel that adds nothing to SubPanelBase's open and close behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultMainSubPanel : SubPanelBase {


}
