/// <summary>
/// Kinds of rider motion: standing or walking.
/// </summary>
public enum HumanType
{
    Stand,
    Walk
}
