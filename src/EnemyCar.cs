/*
 * Steers an enemy car through the Standard Assets car controller. Init reads the spawn marker:
 * Left and Right cars hold full steering to one side, and Center cars keep the default of zero.
 * ChasePlayer cars wait until the player is near and then steer toward the player. Each physics
 * step in the in-game state picks the behaviour by type. A chase, once begun, lasts until
 * OnDisableOnFar clears it. OnEnableOnNear puts the car back on its marker and applies the start
 * dash again, but only when the player is not within 100 units of that marker.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class EnemyCar : MonoBehaviour
{
    private const float MovableDistance2 = 50.0f;
    private const float ChaseStartDistance = 50.0f;
    /// <summary>
    /// Chase-start checks are limited to one every 0.7 seconds of game time instead of running
    /// every physics step.
    /// </summary>
    private const float PlayerCheckInterval = 0.7f;

    CarController m_Car;
    GameObject player;
    float handleDirection;
    EnemyCarType type;
    EnemyCarSpawnData spawnData;
    float nextPlayerCheckTime;
    bool isChase;

    Rigidbody rigid;

    void Awake()
    {
        m_Car = GetComponent<CarController>();
        rigid = GetComponent<Rigidbody>();
    }

    public void Init(EnemyCarSpawnData data)
    {
        spawnData = data;
        type = data.carType;
        switch (data.carType)
        {
            case EnemyCarType.Left:
                handleDirection = -1.0f;
                break;

            case EnemyCarType.Right:
                handleDirection = 1.0f;
                break;
        }

        if(spawnData.StartDashPower > 0.0f) {
            initDashStart();
        }
    }

    public void OnDisableOnFar() {
        isChase = false;
    }

    public void OnEnableOnNear() {
        if(!PlayerMgr.Instance.IsInPlayer(spawnData.transform.position, 100.0f, false)) {
            transform.position = spawnData.transform.position;
            transform.rotation = spawnData.transform.rotation;
            if(spawnData.StartDashPower > 0.0f) {
                initDashStart();
            }
        }
    }

    void FixedUpdate()
    {
        if(GameMgr.Instance.state != GameState.InGame)
            return;

        if (player == null)
        {
            // The player object is looked up only until it has been cached once.
            player = PlayerMgr.Instance.GetPlayer().gameObject;
            if (player == null)
                return;
        }

        switch (type)
        {
            case EnemyCarType.Left:
            case EnemyCarType.Right:
            case EnemyCarType.Center:
                updateNormalAI();
                break;
            case EnemyCarType.ChasePlayer:
                updateChaseAI();
                break;
        }

    }

    private void updateNormalAI() {
        float steering = handleDirection;
        const float acc = 0.3f; 

        m_Car.Move(steering, acc, acc, 0f);
    }

    private void updateChaseAI() {
        if(!isChase) {

            // A check at time 3.0 schedules the next one for 3.7, and every step in between
            // returns early.
            if(Time.time >= nextPlayerCheckTime) {
                nextPlayerCheckTime = Time.time + PlayerCheckInterval;
            }  else  {
                return;
            }

            if(!PlayerMgr.Instance.IsInPlayer(transform, ChaseStartDistance, false)) {
                return;
            }

            isChase = true;
        }

        var playerPos = PlayerMgr.Instance.GetPlayerHuman().GetRigidbody().transform.position;
        var dir = transform.InverseTransformPoint(playerPos);

        float steering ;
        float acc = 1.0f;
        // Steering ramps by 10 per second toward the player's side and is clamped to ±1, so a full
        // swing from -1 to 1 takes 0.2 seconds. Within 2 units either side it keeps its last
        // value.
        if(dir.x > 2.0f) {
            handleDirection += 10.0f * Time.deltaTime;
        }
        if(dir.x < -2.0f) {
            handleDirection += -10.0f * Time.deltaTime;
        }
        handleDirection = Mathf.Clamp(handleDirection, -1.0f, 1.0f);
        steering = handleDirection;
        m_Car.Move(steering, acc, acc, 0.0f);
    }

    void initDashStart() {
         float dashPower = spawnData.StartDashPower;
        // VelocityChange adds the speed at once and ignores mass, so a power of 20 adds 20 units
        // per second along the car's forward axis.
        rigid.AddRelativeForce(Vector3.forward * dashPower, ForceMode.VelocityChange);
    }

    void OnCollisionEnter(Collision collision) {
        // Only the first contact point decides the case. A PlayerBody touching this car's
        // RoofCollider counts as GET_ON_TRACK, and a PlayerBody hit anywhere else counts as
        // RUN_OVER_TRACK.
        if(collision.contacts[0].thisCollider.name == "RoofCollider") {
            if(collision.contacts[0].otherCollider.tag == "PlayerBody") {
                AchieveMgr.Instance.SetAchieveCnt(AchieveType.GET_ON_TRACK, 1);
            }
        } else if (collision.gameObject.tag == "PlayerBody") {
            AchieveMgr.Instance.SetAchieveCnt(AchieveType.RUN_OVER_TRACK, 1);
        }
    }
}
