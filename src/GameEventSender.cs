/*
 * Listeners are found anew on each call by scanning the active MonoBehaviours for
 * IGameStateListener, so managers that arrive with a stage load are reached, while those on
 * inactive objects are not.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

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

    IEnumerable<IGameStateListener> findListeners()
    {
        return FindObjectsOfType<MonoBehaviour>().OfType<IGameStateListener>();
    }
}
