/// <summary>
/// What a picker's decide button shows for the card in view.
/// </summary>
public enum DecideButtonState
{
    LockedCanBuy,
    LockedCannnotBuy,
    Unlocked,
    Decided
}
