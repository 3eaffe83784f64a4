/*
 * Explodes the tank when something hits it with a relative speed above 12, but only once it is
 * armed, 2 seconds after Awake or Init. Hits that arrive before then are ignored without marking
 * the tank as bombed. Exploding hides the tank, spawns the explosion prefab and reports the
 * position to PlayerMgr with the flag false. Near-activation does not show a bombed tank again;
 * only Init does.
 */
using UnityEngine;

public class GasTank : StageObjectBase
{
	private const float BombInterval = 2f;

	[SerializeField]
	private GameObject explosionPrefab;

	private Rigidbody rigid;
	private bool isBombed;
	private float allowedBombTime;

	private float explosiveForce = 12f;

	protected override void Awake()
	{
		base.Awake();
		allowedBombTime = Time.time + BombInterval;
	}

	public override void Init()
	{
		base.Init();
		allowedBombTime = Time.time + BombInterval;
		isBombed = false;

		gameObject.SetActive(true);
	}

	void OnCollisionEnter(Collision collision)
	{
		if(isBombed)
		{
			return;
		}
	    
	    if(collision.relativeVelocity.magnitude > explosiveForce)
	    {
			OnBomb();
	    }
	}

	public override void OnEnableOnNear()
	{
		if( ! isBombed)
		{
			base.OnEnableOnNear();
		}
	}

	private void OnBomb()
	{
		if(Time.time < allowedBombTime)
		{
			return;
		}

		isBombed = true;
		
		gameObject.SetActive(false);
		Instantiate(explosionPrefab, transform.position, transform.rotation);

		SingletonMonoBehaviour<PlayerMgr>.Instance.SendBombPosition(transform.position, false);
	}
}
