/// <summary>
/// Single 3D sound identifier; HardHit has the value 0.
/// </summary>
public enum Sound3DType
{
    HardHit
}
