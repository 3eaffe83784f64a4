using System.Collections;
using UnityEngine;

public class PlayerMgr : ManagerBase<PlayerMgr>
{
    /// <summary>
    /// Seconds the stage's Opening takes to run from 0 to 1.
    /// </summary>
    [SerializeField] private float openingTime = 4f;

    private Player player;
    private PlayerHuman playerHuman;
    private bool isOpening;
    private bool isGiveup;

    /// <summary>
    /// Puts the last-used bike and rider at the stage's "PlayerStart" object (after each stage
    /// load, and again whenever a respawn is needed). Both prefabs are built to sit together at
    /// one origin.
    /// </summary>
    public void SetupPlayerMgr()
    {
        if (player)
        {
            Destroy(player.gameObject);
        }
        if (playerHuman)
        {
            Destroy(playerHuman.gameObject);
        }

        PlayerParamMgr param = SingletonMonoBehaviour<PlayerParamMgr>.Instance;
        int bikeIndex = SingletonMonoBehaviour<SaveMgr>.Instance.LoadLastUsedPlayer();
        int humanIndex = SingletonMonoBehaviour<SaveMgr>.Instance.LoadLastUsedHuman();
        Transform start = GameObject.Find("PlayerStart").transform;

        player = Instantiate(param.GetPlayerPrefab(bikeIndex));
        playerHuman = Instantiate(param.GetHumanPrefab(humanIndex));
        player.transform.position = playerHuman.transform.position = start.position;
        player.transform.rotation = playerHuman.transform.rotation = start.rotation;

        player.Init(playerHuman.gameObject);
        player.SetPlayerHuman(playerHuman);
        playerHuman.Init(player);
        player.SetPlayerParams(param.GetPlayerParam(bikeIndex), param.GetHumanParam(humanIndex));
    }

    protected override void InitTitle()
    {
        base.InitTitle();
        // The state still holds the one that ends.
        if (SingletonMonoBehaviour<GameMgr>.Instance.state == GameState.Result)
        {
            SetupPlayerMgr();
        }
    }

    protected override void InitRetry()
    {
        base.InitRetry();
        SetupPlayerMgr();
    }

    protected override void InitInGame()
    {
        base.InitInGame();
        isGiveup = false;
        isOpening = true;
        StartCoroutine(coroutineOpening());
    }

    private IEnumerator coroutineOpening()
    {
        // Player.FixedUpdate checks for the run's end in InGame, which only its InitInGame arms,
        // so the bike script stays off through the opening.
        player.enabled = false;
        player.InitOpening();
        Opening opening = FindObjectOfType<Opening>();
        if (opening)
        {
            for (float t = 0; t < openingTime; t += Time.deltaTime)
            {
                opening.updateOpening(t / openingTime);
                yield return null;
            }
            opening.updateOpening(1);
        }
        player.EndOpening();
        player.enabled = true;
        player.InitInGame();
        isOpening = false;
    }

    protected override void EndInGame()
    {
        base.EndInGame();
        // A retry may end the ride during its opening.
        StopAllCoroutines();
        player.OnEndInGame();
    }

    public bool IsCurrentOpening()
    {
        return isOpening;
    }

    public void OnPause()
    {
        player.OnPause();
    }

    public void OnEndPause()
    {
        player.OnEndPause();
    }

    public void StartGiveup()
    {
        isGiveup = true;
        // Off, so its own end check cannot end the run a second time.
        player.enabled = false;
        SingletonMonoBehaviour<GameMgr>.Instance.OnInitResult();
    }

    public bool IsCurrentGiveup()
    {
        return isGiveup;
    }

    public Player GetPlayer()
    {
        return player;
    }

    public PlayerHuman GetPlayerHuman()
    {
        return playerHuman;
    }

    public bool IsInPlayer(Transform target, float distance, bool isFlat)
    {
        return IsInPlayer(target.position, distance, isFlat);
    }

    // Distance from the bike; isFlat measures it on the ground plane (height ignored).
    public bool IsInPlayer(Vector3 pos, float distance, bool isFlat)
    {
        if (player == null)
        {
            return false;
        }
        Vector3 dis = pos - player.transform.position;
        if (isFlat)
        {
            dis.y = 0;
        }
        return dis.magnitude <= distance;
    }

    public void SendBombPosition(Vector3 pos, bool isBarrel)
    {
        playerHuman.SetBombPosition(pos, isBarrel);
    }

    public void SetPlayerUnlock(int index)
    {
        SingletonMonoBehaviour<SaveMgr>.Instance.SavePlayerUnlock(index, true);
    }

    public bool GetPlayerUnlock(int index)
    {
        return index == 0 || SingletonMonoBehaviour<SaveMgr>.Instance.LoadPlayerUnlock(index);
    }

    public void SetDriverUnlock(int index)
    {
        SingletonMonoBehaviour<SaveMgr>.Instance.SaveDriverUnlock(index, true);
    }

    public bool GetDriverUnlock(int index)
    {
        return index == 0 || SingletonMonoBehaviour<SaveMgr>.Instance.LoadDriverUnlock(index);
    }

    public void DEBUG_ForceMovePlayer(float distance)
    {
        Vector3 move = player.transform.forward * distance;
        player.transform.position += move;
        playerHuman.transform.position += move;
    }
}
