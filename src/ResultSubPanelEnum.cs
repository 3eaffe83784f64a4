/// <summary>
/// Four result sub-panels, numbered 0 to 3 in declared order.
/// </summary>
public enum ResultSubPanelEnum
{
    Main,
    Gatya,
    ResultDirection,
    Review
}
