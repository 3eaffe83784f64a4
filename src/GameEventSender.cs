using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands each game state change to every manager in the scene.
/// </summary>
public class GameEventSender : SingletonMonoBehaviour<GameEventSender>
{
    public void OnGameStateEnd(GameState state)
    {
        foreach (IGameStateListener listener in findListeners())
        {
            listener.OnGameStateEnd(state);
        }
    }

    public void OnGameStateInit(GameState state)
    {
        foreach (IGameStateListener listener in findListeners())
        {
            listener.OnGameStateInit(state);
        }
    }

    List<IGameStateListener> findListeners()
    {
        List<IGameStateListener> listeners = new List<IGameStateListener>();
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour is IGameStateListener)
            {
                listeners.Add((IGameStateListener)behaviour);
            }
        }
        return listeners;
    }
}
