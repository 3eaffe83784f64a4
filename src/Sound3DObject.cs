/*
 * Plays one pooled sound. SetSound loads the clip, its volume and a random pitch into the
 * AudioSource and starts it, and Update returns the object to SoundEffect3DMgr once playback ends.
 */
using UnityEngine;

public class Sound3DObject : MonoBehaviour
{
    AudioSource source;
    bool isPlaying;

    public void SetSound(SoundEffect3DClip clip)
    {
        source = GetComponent<AudioSource>();
        source.clip = clip.audioClip;
        source.volume = clip.volume;
        source.pitch = Random.Range(clip.randomPitchMin, clip.randomPitchMax);
        source.Play();
        isPlaying = true;
    }

    void Update()
    {
        // Back to the pool once the clip has finished.
        if (isPlaying && !source.isPlaying)
        {
            isPlaying = false;
            SingletonMonoBehaviour<SoundEffect3DMgr>.Instance.RemoveSound(this);
        }
    }
}
