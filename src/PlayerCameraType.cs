/// <summary>
/// Camera modes: following the bike's camera point, or Oculus.
/// </summary>
public enum PlayerCameraType
{
    Normal,
    Oculus
}
