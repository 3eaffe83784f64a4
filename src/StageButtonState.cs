/// <summary>
/// Four stage button states, numbered 0 to 3 in order.
/// </summary>
public enum StageButtonState
{
    Locked,
    UnLocked,
    Choice,
    NotBuy
}
