/// <summary>
/// Steps of the result gift and gacha show, sent to its Animator.
/// </summary>
public enum DirectionState
{
    NONE,
    FadeIn,
    Fixed,
    FadeOut
}
