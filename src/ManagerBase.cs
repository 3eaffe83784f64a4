/*
 * Base of the scene managers: a singleton that turns each state change from GameEventSender into
 * one virtual hook. There is an Init hook for every state but None, and an End hook only for
 * Title, InGame and Result. The base hooks do nothing, so subclasses override just the ones they
 * need.
 */
using UnityEngine;

public class ManagerBase<T> : SingletonMonoBehaviour<T>, IGameStateListener where T : MonoBehaviour
{
    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void InitInitialize() { }
    protected virtual void InitTitle() { }
    protected virtual void EndTitle() { }
    protected virtual void InitInGame() { }
    protected virtual void EndInGame() { }
    protected virtual void InitResult() { }
    protected virtual void EndResult() { }
    protected virtual void InitRetry() { }

    /// <summary>
    /// Explicit interface methods, so the switch is reached only through the interface.
    /// </summary>
    void IGameStateListener.OnGameStateInit(GameState state)
    {
        switch (state)
        {
            case GameState.Initialize: InitInitialize(); break;
            case GameState.Title: InitTitle(); break;
            case GameState.InGame: InitInGame(); break;
            case GameState.Result: InitResult(); break;
            case GameState.Retry: InitRetry(); break;
        }
    }

    void IGameStateListener.OnGameStateEnd(GameState state)
    {
        switch (state)
        {
            case GameState.Title: EndTitle(); break;
            case GameState.InGame: EndInGame(); break;
            case GameState.Result: EndResult(); break;
        }
    }
}
