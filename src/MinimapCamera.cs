/*
 * Follows the player on a minimap: once Init has fetched the player, each frame it moves 30% of
 * the way to its position and eases 10% toward its rotation, keeping only the yaw so the view
 * stays level; End destroys the camera object.
 */
using UnityEngine;

public class MinimapCamera : MonoBehaviour {

	//ローカルフィールド
	private Player player;
	
	public void Init(){
		player = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer();
	}
	
	public void End(){
		GameObject.Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(player == null) {
			return;
		}
		transform.position = Vector3.Lerp(transform.position, player.transform.position, 0.3f);
		Quaternion rot = transform.rotation;
		rot = Quaternion.Lerp(rot, player.transform.rotation, 0.1f);
		Vector3 ang = rot.eulerAngles;
		ang.x = 0;
		ang.z = 0;
		transform.eulerAngles = ang;
	}
}
