/*
 * A spinning collectible that, during play, gives 10 love points and a sound once when a
 * PlayerBody-tagged collider touches it, then hides. Init shows it again at a random yaw and
 * clears the collected flag.
 */
using UnityEngine;

public class LovePointItem : StageObjectBase
{
	private const int LovePoint = 10;

	private const float rotSpeed = 60f;

	private bool isGet;

	public override void Init()
	{
		base.Init();

		gameObject.SetActive(true);
		transform.Rotate(Vector3.up, UnityEngine.Random.Range(0f, 360f));
		isGet = false;

	}

	void OnTriggerEnter(Collider other)
	{
		if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame )
		{
			return;
		}

		if(other.tag == "PlayerBody" && ! isGet)
		{
			gameObject.SetActive(false);
			isGet = true;

			SingletonMonoBehaviour<ScoreMgr>.Instance.OnGetLovePoint(LovePoint);
			SingletonMonoBehaviour<SoundEffectMgr>.Instance.Set(SEType.LoveAndPeace);
		}
	}

	void Update()
	{
		transform.Rotate(Vector3.up, rotSpeed * Time.deltaTime);
	}

	public override void OnEnableOnNear()
	{
		base.OnEnableOnNear();

		// This runs after the base call so that a collected item stays hidden.
		if(isGet)
		{
			gameObject.SetActive(false);
		}
	}
}
