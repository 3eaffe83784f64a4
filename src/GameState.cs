/// <summary>
/// States whose start and end GameEventSender hands to every manager.
/// </summary>
public enum GameState
{
    None,
    Initialize,
    Title,
    InGame,
    Result,
    Retry
}
