/*
 * A hydrant with 10 life that loses the relative speed of every collision outside the title screen
 * and breaks at zero or below. Breaking plays the particles and sound, enables the water push
 * collider and counts one achievement, only once. Init restores both the life and the unbroken
 * state. End restores only the unbroken state.
 */
using UnityEngine;

public class Hydrant : StageObjectBase
{
	[SerializeField]
	private GameObject brokenParicleParent;
	private ParticleSystem[] brokenParticles;

	[SerializeField]
	private AudioSource brokenSound;

	[SerializeField]
	private GameObject WaterPowerCollider;

	private bool isBroken;

	private const float DefaultLife = 10f;
	private float currentLife;

	protected override void Awake()
	{
		base.Awake();
		brokenParticles = brokenParicleParent.GetComponentsInChildren<ParticleSystem>();
	}
	
	public override void Init()
	{
		base.Init();

		currentLife = DefaultLife;
		setBroken(false);
	}

	public override void End()
	{
		base.End();

		setBroken(false);
	}

	void OnCollisionEnter(Collision collision)
	{
		if(SingletonMonoBehaviour<GameMgr>.Instance.state == GameState.Title)
		{
			return;
		}

		currentLife -= collision.relativeVelocity.magnitude;

		if(currentLife <= 0f)
		{
			OnBroken();
		}
	}

	private void OnBroken()
	{
		if(isBroken)
		{
			return;
		}

		setBroken( true);

		SingletonMonoBehaviour<AchieveMgr>.Instance.SetAchieveCnt(AchieveType.BREAK_HYDRANT, 1);
	}

	public override void OnEnableOnNear()
	{
		base.OnEnableOnNear();

		// Re-applies the stored state so the particles, sound and water collider match it again
		// after the object is shown.
		setBroken(isBroken);
	}

	private void playAllParticles()
	{
		foreach(var particle in brokenParticles)
		{
			particle.Play();
		}
	}

	private void stopAllParticles()
	{
		foreach(var particle in brokenParticles)
		{
			// Clearing before stopping removes particles already emitted instead of letting them
			// fade out.
			particle.Clear();
			particle.Stop();
		}
	}

	private void setBroken(bool nextBroken)
	{
		if( nextBroken)
		{
			playAllParticles();
			brokenSound.Play();
			WaterPowerCollider.SetActive(true);
			
		}
		else
		{
			stopAllParticles();
			brokenSound.Stop();
			WaterPowerCollider.SetActive(false);
		}

		isBroken = nextBroken;
	}
}
