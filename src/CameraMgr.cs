using UnityEngine;

public class CameraMgr : ManagerBase<CameraMgr>
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private PlayerCameraType cameraType = PlayerCameraType.Normal;
    [SerializeField] private MinimapCamera minimapCamera;
    /// <summary>
    /// Oculus only: the rig that carries the camera; left inactive in the scene until its target is set.
    /// </summary>
    [SerializeField] private OculusCameraMove oculusCameraMove;

    private Player currentPlayer;

    /// <summary>
    /// Puts the camera at the player's camera point and starts the minimap and Oculus cameras on
    /// the current player.
    /// </summary>
    public void SetupCameraMgr()
    {
        currentPlayer = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer();
        if (minimapCamera)
        {
            minimapCamera.Init();
        }
        if (isPlayerCameraTypeOculus())
        {
            oculusCameraMove.SetTarget(currentPlayer.GetCameraPosition(cameraType));
            oculusCameraMove.gameObject.SetActive(true);
        }
        followPlayer();
    }

    private void LateUpdate()
    {
        Player player = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer();
        if (player == null)
        {
            return;
        }
        // A respawned player (title, retry, driver select) is taken up again from its start.
        if (player != currentPlayer)
        {
            SetupCameraMgr();
        }
        else if (SingletonMonoBehaviour<GameMgr>.Instance.state == GameState.InGame)
        {
            followPlayer();
        }
    }

    private void followPlayer()
    {
        // With Oculus, OculusCameraMove moves the rig instead.
        if (isPlayerCameraTypeOculus())
        {
            return;
        }
        Transform target = currentPlayer.GetCameraPosition(cameraType);
        mainCamera.transform.position = target.position;
        mainCamera.transform.rotation = target.rotation;
    }

    public bool isPlayerCameraTypeOculus()
    {
        return cameraType == PlayerCameraType.Oculus;
    }
}
