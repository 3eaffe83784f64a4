/// <summary>
/// Names three result direction cases, valued 0 to 2 in order.
/// </summary>
public enum ResultDirectionType
{
    Gareki,
    Achieve,
    BestScore
}
