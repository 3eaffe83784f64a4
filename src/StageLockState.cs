/// <summary>
/// Two stage lock states: Lock is 0, Unlock is 1.
/// </summary>
public enum StageLockState
{
    Lock,
    Unlock
}
