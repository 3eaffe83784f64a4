/// <summary>
/// Sound effect identifiers, numbered 0 to 8 in declared order.
/// </summary>
public enum SEType
{
    Button,
    TITLE_SWIPE,
    TITLE_DESIDE,
    RESULT_BAN,
    RESULT_BOMB,
    RESULT_SHURYUU,
    RESULT_GOGOGO,
    LoveAndPeace,
    Find_Query
}
