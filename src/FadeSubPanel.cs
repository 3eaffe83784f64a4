/*
 * Sub panel whose gauge image fills by the value SetGauge is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeSubPanel : SubPanelBase
{
    [SerializeField]
    Image gauge;

    public void SetGauge(float value)
    {
        gauge.fillAmount = value;
    }
}
