/*
 * Plays pooled 3D sound effects by type at a position, using clip settings from an inspector list
 * that Awake indexes by type. Playback is skipped while muted, and sounds requested less than 0.1
 * seconds after the last one that played are dropped, whatever their type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundEffect3DMgr : PoolMgrBase<Sound3DObject, SoundEffect3DMgr>
{
	//--------------------
	// 定数
	//--------------------
	const float SoundInterval = 0.1f;

	//--------------------
	// 変数
	//--------------------
	[SerializeField]
    public List<SoundEffect3DClip> SoundClips;
    Dictionary<Sound3DType, SoundEffect3DClip> soundDic;
	float nextAllowedSoundTime;
	bool isMute;

    protected override void Awake()
    {
        base.Awake();
        initDic();
    }

    protected override void Start()
	{
		base.Start();
		// Mute state is read from the save once at Start; after that it changes only through
		// SetMute.
		isMute = SingletonMonoBehaviour<SaveMgr>.Instance.LoadMuteSE();
	}

    void initDic()
    {
        soundDic = new Dictionary<Sound3DType, SoundEffect3DClip>();
        foreach (SoundEffect3DClip sec in SoundClips)
        {
            // Dictionary.Add throws on a duplicate key, so each Sound3DType may appear only once
            // in SoundClips.
            soundDic.Add(sec.type, sec);
        }
    }

    /// <summary>
    /// サウンドを鳴らす
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="pos">Position.</param>
    public void SetSound(Sound3DType type, Vector3 pos, Transform parent = null)
	{
		// ミュートなら音を鳴らさない
		if (isMute)
		{
			return;
		}

		// 音が鳴らされたタイミングが、"次に音を鳴らせるタイミングより小さい時"は、音を鳴らさず終了する
		if (Time.time < nextAllowedSoundTime)
		{
			// Muted or dropped calls return before the limit is moved: a sound played at 2.00 s
			// sets the limit to 2.10 s, so a call at 2.05 s returns here and one at 2.10 s plays.
			return;
		}
		// 次に音を鳴らすタイミングは、何秒後みたいに記録しておく
		nextAllowedSoundTime = Time.time + SoundInterval;


        // 指定された音源データ取得
        SoundEffect3DClip clip = soundDic[type];

        // 音源を用意する
        var effect = Set<Sound3DObject>(pos, Quaternion.identity);
        // 音源をセットする
        effect.SetSound(clip);
    }

	/// <summary>
	/// poolから削除する
	/// </summary>
	/// <param name="pooledObj">Pooled object.</param>
	public void RemoveSound(Sound3DObject pooledObj)
	{
		Remove(pooledObj);
	}

	// ミュート切り替え
	public void SetMute(bool mute)
	{
		isMute = mute;
	}
}

// 効果音データ格納宣言
[System.SerializableAttribute]
public class SoundEffect3DClip
{
    public Sound3DType type;
    public AudioClip audioClip;
    /// <summary>
    /// The whole entry, including volume and the pitch range, is handed to Sound3DObject.SetSound.
    /// </summary>
    public float volume;
    public float randomPitchMin;
    public float randomPitchMax;
}
