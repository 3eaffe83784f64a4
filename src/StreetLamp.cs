/*
 * A street lamp that Init makes kinematic and that reacts to contact with a PlayerBody-tagged
 * collider. A drifting player frees it to fall under physics, receives a drift impact and counts
 * BREAK_STREETLAMP. Otherwise the lamp stays put and BREAKED_STREETLAMP is counted. Every
 * qualifying collision counts again, since nothing records an earlier hit.
 */
using UnityEngine;

public class StreetLamp : StageObjectBase
{
	private Rigidbody rigid;
	
	protected override void Awake()
	{
		base.Awake();
		rigid = GetComponent<Rigidbody>();
		
	}
	
	public override void Init()
	{
		base.Init();
		rigid.isKinematic = true;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Player player = null;
		if(isHitObjectPlayer(collision))
		{
			player = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer();
		}

		if( player != null)
		{
			if( player.IsDrifting())
			{
				rigid.isKinematic = false;
				player.SetDriftImpact();
				SingletonMonoBehaviour<AchieveMgr>.Instance.SetAchieveCnt( AchieveType.BREAK_STREETLAMP, 1);
			}
			else
			{
				SingletonMonoBehaviour<AchieveMgr>.Instance.SetAchieveCnt( AchieveType.BREAKED_STREETLAMP, 1);
			}
		}
	}
	
	private Player getPlayerFromCollision(Collision col)
	{
		Player foundPlayer= null;
		for(int i = 0 ; i < col.contacts.Length ; i++)
		{
			foundPlayer = col.contacts[i].otherCollider.GetComponentInParent<Player>();
			if( foundPlayer != null) break;
		}
		return foundPlayer;
	}

	private bool isHitObjectPlayer(Collision col)
	{
		for(int i = 0 ; i < col.contacts.Length ; i++)
		{
			var obj = col.contacts[i].otherCollider.gameObject;
			
			if( obj.tag == "PlayerBody")
			{
				return true;
			}
		}

		return false;
	}
}
