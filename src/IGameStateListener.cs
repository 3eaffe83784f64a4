/// <summary>
/// What GameEventSender calls on every manager when the game state changes.
/// </summary>
interface IGameStateListener
{
    void OnGameStateEnd(GameState state);
    void OnGameStateInit(GameState state);
}
