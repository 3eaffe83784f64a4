/*
 * Turns the drift key into a forward boost: drift is disabled, and in each physics step in game
 * the key, when the bike is grounded and controllable, adds a mass-independent forward
 * acceleration of 30 and turns on both booster particles and the boost sound.
 */
using UnityEngine;

public class RocketPlayer : Player {

	[SerializeField] private ParticleSystem leftBooster;
	[SerializeField] private ParticleSystem rightBooster;
	[SerializeField] private AudioSource boostSound;

	private const float boostPower = 30f;

	protected override bool canStartDrift(){
		return false;
	}

	protected override void FixedUpdate()
	{		
		base.FixedUpdate();
		if (isGatyaMode) return;

		if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame) return;
		
		bool press = SingletonMonoBehaviour<InputMgr>.Instance.GetKey(InputKey.Drift) && isGrounded() && IsBikeControllable();
		
		// Called every step, so releasing the key switches the booster off on the next step.
		SetRocketBooster(press);
	}

	// The booster goes off once the run is over, even while the key is still held.
	public override void OnEndInGame(){
		base.OnEndInGame();
		SetRocketBooster(false);
	}

	private void SetRocketBooster(bool isSet){
		leftBooster.emissionRate = isSet ? 300 : 0;
		rightBooster.emissionRate = isSet ? 300 : 0;
		boostSound.pitch = isSet ? 1 : 0;
		if(isSet){
			rigid.AddForce(rigid.transform.forward * boostPower , ForceMode.Acceleration);
		}
	}
}
