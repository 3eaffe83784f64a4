using UnityEngine;

/// <summary>
/// Card of a bike or rider; Index and Locked are set by DriverSubPanel.
/// </summary>
[System.Serializable]
public class PlayerParamInfo
{
    public string Name;
    public Sprite Sprite;
    public Sprite LockedSprite;
    public int Param1;
    public int Param2;
    public int Param3;
    public int Index;
    public bool Locked;
}
