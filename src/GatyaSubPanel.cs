using UnityEngine;

/// <summary>
/// Result sub panel for the free gift and the gacha: fade in, pay or draw, wait for a tap, fade
/// out, then back to the main sub panel.
/// </summary>
public class GatyaSubPanel : SubPanelBase
{
    /// <summary>
    /// Its "State" parameter takes the DirectionState ordinal; the fade-in and fade-out clips call
    /// OnEndFadeIn and OnEndFadeOut through GatyaUIEventTrigger.
    /// </summary>
    [SerializeField] private Animator anim;
    [SerializeField] private Transform viewSpot;
    [SerializeField] private Rigidbody chair;

    private bool isGatya;
    private DirectionState state;
    private GameObject shownModel;

    public void SetCurrentDirectionType(bool isGatya)
    {
        this.isGatya = isGatya;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        setState(DirectionState.FadeIn);
    }

    public void OnEndFadeIn()
    {
        if (isGatya)
        {
            drawGatya();
        }
        else
        {
            SingletonMonoBehaviour<RewardMgr>.Instance.OnGetFreeGift();
        }
        setState(DirectionState.Fixed);
    }

    public void OnPressGatyaPanel()
    {
        if (state == DirectionState.Fixed)
        {
            setState(DirectionState.FadeOut);
        }
    }

    public void OnEndFadeOut()
    {
        setState(DirectionState.NONE);
        if (shownModel)
        {
            Destroy(shownModel);
        }
        ResultPanel resultPanel = SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>();
        resultPanel.CloseSubPanel((int)ResultSubPanelEnum.Gatya);
        resultPanel.OpenSubPanel((int)ResultSubPanelEnum.Main);
    }

    private void setState(DirectionState nextState)
    {
        state = nextState;
        anim.SetInteger("State", (int)nextState);
    }

    /// <summary>
    /// Any bike or rider, each as likely, is unlocked (again, if it already was) and shown.
    /// </summary>
    private void drawGatya()
    {
        PlayerParamMgr param = SingletonMonoBehaviour<PlayerParamMgr>.Instance;
        int bikeCount = param.GetPlayerParamCount();
        int index = Random.Range(0, bikeCount + param.GetHumanParamCount());
        if (index < bikeCount)
        {
            SingletonMonoBehaviour<PlayerMgr>.Instance.SetPlayerUnlock(index);
            Player bike = Instantiate(param.GetPlayerPrefab(index));
            show(bike.gameObject);
            bike.InitGatya();
            // Only a display: a drone's Update would read the rider it does not have.
            bike.enabled = false;
            Debug.Log("Gatya bike " + index);
        }
        else
        {
            index -= bikeCount;
            SingletonMonoBehaviour<PlayerMgr>.Instance.SetDriverUnlock(index);
            PlayerHuman human = Instantiate(param.GetHumanPrefab(index));
            show(human.gameObject);
            human.InitGatya(chair);
            Debug.Log("Gatya driver " + index);
        }
    }

    private void show(GameObject model)
    {
        shownModel = model;
        model.transform.SetParent(viewSpot, false);
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        // Held still in the view spot.
        foreach (Rigidbody rigid in model.GetComponentsInChildren<Rigidbody>())
        {
            rigid.isKinematic = true;
        }
    }
}
