/*
 * Moves a stage dog that runs at the player once the player comes near. On each physics step in
 * the in-game state, the dog's velocity is set along its own forward axis, and it spins about the
 * vertical axis toward the player. Each rendered frame measures how far the dog moved and feeds
 * that speed to the animator. Outside the in-game state the animator speed is forced to zero.
 */
using UnityEngine;

public class Dog : StageObjectBase
{
    private const float ChaseStartDistance = 50.0f;

    Rigidbody rigid;
    [SerializeField] Animator anim;
    Vector3 lastPos;
    float speed;

    void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if(GameMgr.Instance.state != GameState.InGame)
            return;

        if(!PlayerMgr.Instance.IsInPlayer(transform, ChaseStartDistance, false))
            return;

        var vel = rigid.transform.TransformDirection(new Vector3(0.0f, -3.0f, 14.0f));
        rigid.velocity = vel;

        var playerPos = PlayerMgr.Instance.GetPlayerHuman().GetRigidbody().transform.position;
        var dir = transform.InverseTransformPoint(playerPos);

        var angularVel = Vector3.zero;

        // The band of one unit either side stops the dog from flipping its turn direction when the
        // player is almost straight ahead; a player at local x = 0.5 gives no spin.
        if(dir.x > 1.0f) {
            angularVel.y = 9.0f;
        }
        if(dir.x < -1.0f) {
            angularVel.y = -9.0f;
        }
        rigid.angularVelocity = angularVel;
    }

    void Update() {
        if(GameMgr.Instance.state != GameState.InGame) {
            anim.SetFloat("Speed", 0.0f);
            return;
        }

        calcSpeed();
        updateAnim();
    }

    void calcSpeed() {
        var delta = lastPos - transform.position;
        lastPos = transform.position;
        speed = delta.magnitude / Time.deltaTime;
    }

    void updateAnim() {
        anim.SetFloat("Speed", speed);
    }
}
