/*
 * Spawns and despawns effect prefabs through a PoolManager pool named by POOL_NAME. Awake creates
 * the pool and indexes the serialized prefabs by their concrete type. SetEffect<T> finds the
 * prefab whose runtime type is exactly T, spawns a pooled instance, places it and calls Init on
 * it. RemoveEffect returns an instance to the same pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PathologicalGames;

public class EffectMgr : ManagerBase<EffectMgr>
{
	
	const string POOL_NAME = "Effect";
	
	//Effect実体のプレファブ
	[SerializeField] EffectBase[]		effectPrefabs;

	//Effectを種類ごとに登録しておくDictionary
	Dictionary<Type, EffectBase>		effectDic;
	
	//初期化
	protected override void Awake() {
		
		base.Awake();
        PoolManager.Pools.Create(POOL_NAME);
		initDic();


    }

	//Dictionary初期化
	void initDic() {
		
		effectDic = new Dictionary<Type, EffectBase>();
		foreach (EffectBase effect in effectPrefabs) {
			// Dictionary.Add throws if two prefabs share the same concrete type.
			effectDic.Add(effect.GetType(), effect);
		}
	}

	
	//スケールを指定して生成する
	public EffectBase SetEffect<T>(Vector3 pos, Quaternion rot, Vector3 scale) where T : EffectBase {
		
		EffectBase effect = SetEffect<T>(pos, rot);
		effect.transform.localScale = scale;
		return effect;
	}
	
	//ローテーションを持たない
	public EffectBase SetEffect<T>(Vector3 pos) where T : EffectBase {
		return SetEffect<T>(pos, Quaternion.identity);
	}
	
	public EffectBase SetEffect<T>(Vector3 pos, Quaternion rot) where T : EffectBase {
		
		//指定されたEffect名があるかどうか
		if (effectDic.ContainsKey(typeof(T))) {
			
			//Effectの実体prefabの情報を持っているEffectBaseを取得
			EffectBase prefab = effectDic[typeof(T)];
			
			//プールからそのEffectをインスタンス化してEffectBaseを取得
            EffectBase effect = PoolManager.Pools[POOL_NAME].Spawn(prefab.transform).GetComponent<EffectBase>();

			//ポジションとローテーションを指定した値に
			effect.transform.position = pos;
			effect.transform.rotation = rot;
			// Pooled instances are reused, so scale is reset to one rather than kept from an
			// earlier spawn; the scale overload sets its own value afterward.
			effect.transform.localScale = Vector3.one;
			//初期化
			effect.Init();

			return effect;

		} else {
			Debug.LogError ("Effect Not Found : " + typeof(T).Name);
		}
		
		return null;
	}
	
	//Effect消去
	public void RemoveEffect(EffectBase effect) {

        PoolManager.Pools[POOL_NAME].Despawn(effect.transform);
    }

}
