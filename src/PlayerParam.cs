/// <summary>
/// Tuning values of one bike, paired with its prefab by index.
/// </summary>
[System.Serializable]
public class PlayerParam
{
    public float forwardPower;
    public float maxSpeed;
    public float tiltTorque;
    public float bikeWeight;
}
