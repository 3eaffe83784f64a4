/*
 * Turns the drift key into a jump for a horse-type rider: drift is disabled, and in each physics
 * step in game, when the bike is grounded and controllable, the key fires a local up-and-forward
 * impulse at most once per 0.5 seconds. Each jump multiplies the rider's hand grip force and
 * torque by eight until 0.1 seconds after the cooldown ends, 0.6 seconds after the jump.
 */
using UnityEngine;

public class GoatPlayer : HorsePlayer {
	
	private const float JumpInterval = 0.5f;
	private const float JumpGripRemainTime = 0.1f;
	
	private float nextAllowedJumpTime;
	
	private Vector3 jumpPower = new Vector3(0, 2000, 2000);
	
	private bool jumpGripping;

	protected override bool canStartDrift(){
		return false;
	}

	protected override void FixedUpdate()
	{		
		base.FixedUpdate();
		if (isGatyaMode) return;
		// Runs before the state check so a raised grip is still restored after the game leaves
		// InGame.
		updateJumpGrip();

		if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame) return;
		
		bool press = SingletonMonoBehaviour<InputMgr>.Instance.GetKey(InputKey.Drift) && isGrounded() && IsBikeControllable();
		
		SetJump(press);
	}
	
	private void SetJump(bool isSet){
		if(Time.time >= nextAllowedJumpTime && isSet){
			rigid.AddRelativeForce(jumpPower, ForceMode.Impulse);
			
			nextAllowedJumpTime = Time.time + JumpInterval;
			
			setJumpGrip();
		}
	}
	
	private void setJumpGrip(){
		jumpGripping = true;
		playerHuman.SetHandGrip(humanParam.handGripForce*8f, humanParam.handGripTorque*8f);
	}
	
	private void updateJumpGrip(){
		if(jumpGripping && Time.time >= nextAllowedJumpTime + JumpGripRemainTime){
			jumpGripping = false;
			playerHuman.SetHandGrip(humanParam.handGripForce, humanParam.handGripTorque);
		}
	}
}
