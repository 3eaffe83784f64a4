/// <summary>
/// One achievement first reached in a ride: its points and name key.
/// </summary>
[System.Serializable]
public class AchieveUnlockData
{
    public int point;
    public DSSLocalize.LocalizeKey nameKey;
}
