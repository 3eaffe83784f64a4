/// <summary>
/// Tuning values of one rider, paired with its prefab by index.
/// </summary>
[System.Serializable]
public class HumanParam
{
    public float sidePower;
    public float stabilizerTorque;
    public float handGripForce;
    public float handGripTorque;
    public float playerWeight;
}
