/*
 * Makes a barrel explode when it is hit hard enough, once a two-second arming delay has passed.
 * Awake and Init each set the arming time and put the Rigidbody to sleep, and Init also resets the
 * exploded flag and shows the fire effect so the barrel can be reused. OnCollisionEnter filters
 * impacts by speed, then OnBomb checks the delay, spawns the explosion and reports the position to
 * PlayerMgr.
 */
using UnityEngine;

/// <summary>
/// ドラム缶のスクリプト
/// </summary>
public class BombBarrel : StageObjectBase
{
    [SerializeField]
    private GameObject explosionPrefab;         // 爆発のプレハブ
    [SerializeField]
    private GameObject fireEffect;              // 炎のエフェクト
    private Rigidbody rigid;                    // Rigidbodyコンポーネント

    private const float BombInterval = 2;    // 引火までの時間

    private bool isBombed = false;              // 爆発したかどうか
    private float allowedBombTime = 0;          // 爆発可能な時間
    /// <summary>
    /// This value is squared to make the threshold, so an impact needs a relative speed above 2.5 ×
    /// 2.5 = 6.25.
    /// </summary>
    private float explosiveForce = 2.5f;	    // 爆発の力

	/// <summary>
	/// Awake
	/// </summary>
	protected override void Awake()
	{
        base.Awake();

        rigid = GetComponent<Rigidbody>();
        rigid.Sleep();      // 動き出さないように処理をしておく
        allowedBombTime = Time.time + BombInterval;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
    {
        base.Init();

        // 爆発までの時間を計っておく
        allowedBombTime = Time.time + BombInterval;

        // フラグを消しておく
        isBombed = false;

		// 炎のエフェクトを出しておく
		fireEffect.SetActive(true);

        // Rigidbodyコンポーネントを取得し眠らせておく
        rigid = GetComponent<Rigidbody>();
        rigid.Sleep();
    }

	/// <summary>
	/// 衝突開始時
	/// </summary>
	/// <param name="collision"></param>
	private void OnCollisionEnter(Collision collision)
    {
        // 爆発していたら何もしない
        if (isBombed)
        {
            return;
        }

        // 衝突速度が一定値以上だったら爆発
        if (collision.relativeVelocity.magnitude > explosiveForce * explosiveForce)
        {
            OnBomb();
        }
    }

	/// <summary>
	/// 爆発
	/// </summary>
	private void OnBomb()
    {
        // 爆発可能時間ではないなら何もしない
        if (Time.time < allowedBombTime)
        {
            // If it is too early, the flag stays unset, so a later hard impact can still explode
            // the barrel.
            return;
        }

        // 爆発させる
        isBombed = true;

		fireEffect.SetActive(false);
		// 爆発エフェクトを生成
		Instantiate(explosionPrefab, this.transform.position, this.transform.rotation);
        // 爆発位置を送る
        SingletonMonoBehaviour<PlayerMgr>.Instance.SendBombPosition(transform.position, true);
    }
}
