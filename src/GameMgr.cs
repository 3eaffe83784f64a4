/*
 * Runs the game's top-level state machine. Every transition goes through SetState, which reports
 * the old state ending and the new one starting, then stores it. Start enters Initialize. Entering
 * Result takes a screenshot, then waits ten frames with pausing blocked before it counts the play.
 * Retry passes through the Retry state for one frame.
 */
using UnityEngine;

public class GameMgr : SingletonMonoBehaviour<GameMgr>
{
    public GameState state
    {
        get;private set;
    }
    protected override void Awake()
    {
        base.Awake();

        Application.targetFrameRate = 45;

        // Scales the resolution so the height is at most 640, keeping the aspect ratio; for
        // example 720x1280 gives scale 0.5 and 360x640, while a 480-high screen is clamped to
        // scale 1 and left unchanged.
        float scale = 640f / Screen.height;
        if (scale > 1f)
        {
            scale = 1f;
        }
        int width = (int)(Screen.width * scale);
        int height = (int)(Screen.height * scale);
        Screen.SetResolution(width, height, true, 15);
    }
    private void Start()
    {
        OnInitInitialize();
    }
    public void OnInitInitialize()
    {
        SetState(GameState.Initialize);
    }
    public void OnInitTitle()
    {
        SetState(GameState.Title);
    }
    public void OnInitGame()
    {
        SetState(GameState.InGame);
    }
    public void OnInitResult()
    {
        SingletonMonoBehaviour<ScreenShotMgr>.Instance.TakeAndSetScreenShot();
        StartCoroutine(coroutineLateOnInitResult());
    }
    bool canPause = true;
    System.Collections.IEnumerator coroutineLateOnInitResult()
    {
        // While this is false, CheckCanPause refuses to pause until Result has been set.
        canPause = false;
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        SingletonMonoBehaviour<SaveMgr>.Instance.CountUpAndSavePlayCount();
        SetState(GameState.Result);
        canPause = true;
    }
    public void RetryInGame()
    {
        StartCoroutine(coroutineRetryInGame());
    }
    System.Collections.IEnumerator coroutineRetryInGame()
    {
        // SetState ignores a repeat of the current state, so this one-frame detour makes InGame
        // end and start again.
        SetState(GameState.Retry);
        yield return new WaitForEndOfFrame();
        SetState(GameState.InGame);
    }
    public void RetryResult()
    {
        StartCoroutine(coroutineRetryResult());
    }
    System.Collections.IEnumerator coroutineRetryResult()
    {
        SetState(GameState.Retry);
        yield return new WaitForEndOfFrame();
        SetState(GameState.InGame);
    }
    public void QuitGame()
    {
        Application.Quit();
    }

    public void SetState(GameState nextState)
    {
        // Because of this guard, a repeated state sends no end or init events.
        if (state != nextState)
        {
            SingletonMonoBehaviour<GameEventSender>.Instance.OnGameStateEnd(state);

            SingletonMonoBehaviour<GameEventSender>.Instance.OnGameStateInit(nextState);

            state = nextState;
        }
    }

    public bool CheckCanPause()
    {
        // Pausing also needs the player manager to be neither in its opening nor in its give-up
        // phase.
        return canPause && !SingletonMonoBehaviour<PlayerMgr>.Instance.IsCurrentOpening() && !SingletonMonoBehaviour<PlayerMgr>.Instance.IsCurrentGiveup();
    }

    public void StartPause()
    {
        // A zero time scale freezes time-scaled updates until EndPause restores it to 1.
        Time.timeScale = 0;
        SingletonMonoBehaviour<PlayerMgr>.Instance.OnPause();
    }

    public void EndPause()
    {
        Time.timeScale = 1;
        SingletonMonoBehaviour<PlayerMgr>.Instance.OnEndPause();
    }
}
