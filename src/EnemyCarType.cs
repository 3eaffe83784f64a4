/// <summary>
/// Kinds of enemy car: left, right, center, or chasing the player.
/// </summary>
public enum EnemyCarType
{
    Left,
    Right,
    Center,
    ChasePlayer
}
