using UnityEngine;
using UnityEngine.Audio;

public class AudioMixerMgr : ManagerBase<AudioMixerMgr>
{
    // The SE group's volume, exposed on the mixer under this name.
    const string SEVolumeParameter = "SEVolume";

    [SerializeField]
    AudioMixer audioMixer;

    public void SetSEMute(bool isMute)
    {
        audioMixer.SetFloat(SEVolumeParameter, isMute ? -80f : 0f);
    }
}
