/*
 * A mine that explodes when a PlayerBody-tagged collider enters, once it is armed 2 seconds after
 * Init. Its halo blinks every 0.5 seconds. Exploding hides it, spawns the explosion and reports
 * the position to PlayerMgr with the flag true. Near-activation does not show a detonated mine
 * again.
 */
using UnityEngine;

public class Mine : StageObjectBase
{
	private const float BombInterval = 2f;
	private const float haloFlashInterval = 0.5f;

	[SerializeField]
	private GameObject explosionPrefab;

	private float allowedBombTime;
	private bool isBombed;

	[SerializeField]
	private GameObject halo;

	private float nextFlashTime;

	public override void Init()
	{
		base.Init();
		allowedBombTime = Time.time + BombInterval;
		isBombed = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "PlayerBody")
		{
			OnBomb();
		}
	}

	private void OnBomb()
	{
		if(Time.time < allowedBombTime)
		{
			return;
		}

		if(isBombed)
		{
			return;
		}

		isBombed= true;

		gameObject.SetActive(false);
		Instantiate(explosionPrefab, transform.position, transform.rotation);

		SingletonMonoBehaviour<PlayerMgr>.Instance.SendBombPosition(transform.position, true);
	}

	public override void OnEnableOnNear()
	{
		if( ! isBombed)
		{
			base.OnEnableOnNear();
		}
	}

	void Update()
	{
		updateFlashHalo();
	}

	private void updateFlashHalo()
	{
		if(Time.time >= nextFlashTime)
		{
			// nextFlashTime starts at 0, so the first Update toggles the halo at once.
			nextFlashTime = Time.time + haloFlashInterval;
			halo.SetActive(!halo.activeSelf);
		}
	}
}
