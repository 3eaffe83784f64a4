/*
 * A stage object whose booster hook, OnColiderBooster, has an empty body.
 */
using UnityEngine;

public class JumpStand : StageObjectBase {

	public void OnColiderBooster()
	{
		
	}
}
