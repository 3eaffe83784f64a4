/*
 * Plays sound effects by type through one AudioSource, throttled so that after a sound plays,
 * others within the next three frames play only if their priority is strictly higher than the last
 * one's. Mute state is loaded from the save at Start and pushed to the audio mixer; SetMute
 * updates flag, mixer and save together. A separate source plays the love point gain sound,
 * outside the mute check and the throttle.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundEffectMgr : ManagerBase<SoundEffectMgr> {

	private const int SoundIntervalFrame = 3; // num of frameotherSE are not allowed to play after SE playing
	private const float DefaultVolume = 0.8f;

	[SerializeField] private AudioSource mainAudio;
	[SerializeField] public List<SoundEffectClip> SoundClips;
	private Dictionary<SEType, SoundEffectClip> soundDic;

	private int NextAllowedSoundFrame;
	private SoundEffectClip lastPlayedSound;

	private bool isMute;

	[SerializeField] private AudioSource lovePointGainAudio;

	/// <summary>
	/// Seeding lastPlayedSound keeps the priority comparison in Set from reading null before the
	/// first sound plays.
	/// </summary>
	protected override void Awake(){
		base.Awake();
		initDic();
		if(SoundClips != null && SoundClips.Count > 0){
			lastPlayedSound = SoundClips[0];
		}
	}

	protected override void Start(){
		base.Start();
		isMute = SingletonMonoBehaviour<SaveMgr>.Instance.LoadMuteSE();
		if(isMute){
			SingletonMonoBehaviour<AudioMixerMgr>.Instance.SetSEMute(true);
		}
	}

	private void initDic(){
		soundDic = new Dictionary<SEType, SoundEffectClip>();
		foreach(SoundEffectClip clip in SoundClips){
			// Dictionary.Add throws on a second clip of the same type, so each SEType may appear
			// only once in SoundClips.
			soundDic.Add(clip.type, clip);
		}
	}

	public void Set(SEType type){
		if(isMute) return;

		bool isPlay = false;
		SoundEffectClip data;
		soundDic.TryGetValue(type, out data);
		if(data == null){
			Debug.LogError("Not Found Sound : " + type.ToString());
			return;
		}
		// Example: a sound at frame 100 sets the next allowed frame to 103; a call at frame 101
		// with priority 1 after a priority-1 sound is dropped, while priority 2 plays and moves
		// the window to 104.
		if(Time.frameCount >= NextAllowedSoundFrame){
			isPlay = true;
		}else if(lastPlayedSound.priority < data.priority){
			isPlay = true;
		}

		if(isPlay){
			NextAllowedSoundFrame = Time.frameCount + SoundIntervalFrame;
			lastPlayedSound = data;
			mainAudio.PlayOneShot(data.audioClip);
		}
	}

	public bool GetIsMute(){
		return isMute;
	}

	public void SetMute(bool mute){
		isMute = mute;
		SingletonMonoBehaviour<AudioMixerMgr>.Instance.SetSEMute(mute);
		SingletonMonoBehaviour<SaveMgr>.Instance.SaveMuteSE(mute);
	}

	public void StartLovePointGain(){
		lovePointGainAudio.Play();
	}

	public void EndLovePointGain(){
		lovePointGainAudio.Stop();
	}
}

[System.Serializable]
public class SoundEffectClip{
	public SEType type;
	public AudioClip audioClip;
	public float priority = 1f;
}
