/*
 * Drives the Animator's Speed parameter from bike speed, forced to 0 outside InGame, and while not
 * in game applies, as acceleration, the stabilize torque computed for a zero input each physics
 * step.
 */
using UnityEngine;

public class HorsePlayer : Player
{
	[SerializeField] private Animator anim;
	
	protected override void updateTireModel(){
		base.updateTireModel();
		
		float speed = GetBikeSpeed();
		
		if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame){
			speed = 0f;
		}
		
		anim.SetFloat("Speed", speed);
	}
	
	// Update is called once per frame
	protected override void FixedUpdate () {
		base.FixedUpdate();
		if (isGatyaMode) return;
		// when not ready
		if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame)
		{
			Vector3 sTorque = getStabilizeTorque(Vector3.zero,false, false);
			rigid.AddRelativeTorque(sTorque, ForceMode.Acceleration);
			return;
		}
	}
}
