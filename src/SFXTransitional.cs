/*
 * Crossfades a set of looping clips according to a speed value, as a serializable field set up in
 * the Inspector. Initialilze must run first: it gives every clip its own looping AudioSource on
 * the parent, silent and playing, and splits the 0-to-1 speed range into one equal band per clip.
 * UpdateAudio finds the band for the speed, and SetVolumes fades between that band's clip and the
 * clip below it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SFXTransitional
{
    [SerializeField][Range(0f, 1f)] private float maxVolume = 1f;
    [SerializeField] private List<AudioClip> cliplist = new List<AudioClip>();

    private float clipSpacing = 0f;
    private List<AudioSource> audioSources = new List<AudioSource>();
    private int clipIndex = 0;

    [SerializeField] private bool playIdleAudio = false;
    public void Initialilze(GameObject parentObject)
    {
        clipSpacing = 1 / (float)cliplist.Count;
        foreach (var clip in cliplist) AddAudioSource(clip, parentObject);
    }

    private void AddAudioSource(AudioClip clip, GameObject parentObject)
    {
        AudioSource _audioSource = parentObject.AddComponent<AudioSource>();
        audioSources.Add(_audioSource);
        _audioSource.clip = clip;
        _audioSource.loop = true;
        _audioSource.volume = 0.0f;
        _audioSource.Play();
    }


    public void UpdateAudio(float speed)
    {
        speed = Mathf.Abs(speed);
        if (playIdleAudio)
        {
            var _remappedSpeed = ReMapSpeed(speed);
            // With 4 clips the spacing is 0.25, so speed 0.6 gives index 2 and fraction 0.4.
            // Source 2 then plays at 0.4 and source 1 at 0.6, each capped by maxVolume.
            clipIndex = Mathf.FloorToInt(_remappedSpeed / clipSpacing);
            SetVolumes(clipIndex, (_remappedSpeed % clipSpacing )/ clipSpacing);
        }else{
            clipIndex = Mathf.FloorToInt(speed / clipSpacing);
            SetVolumes(clipIndex, (speed % clipSpacing )/ clipSpacing);
        }

        
    }

    private void SetVolumes(int clipIndex, float volume)
    {
        // A speed of exactly 1 gives an index equal to the clip count, which is pulled back here
        // to the last clip.
        if(clipIndex==cliplist.Count) clipIndex = cliplist.Count-1;
        for (int i = 0; i < audioSources.Count; i++)
        {

            if(i == clipIndex -1) audioSources[i].volume = Mathf.Min(maxVolume, 1 - volume);
            else if (i == clipIndex) audioSources[i].volume = Mathf.Min(maxVolume, volume);
            else audioSources[i].volume = 0;
        }
    }

    // This function remaps the speed in a way that it can be used for audio
    private float ReMapSpeed(float speed) { 
        // Lifts speed 0 by one band width and leaves 1 at 1. With 4 clips, speed 0 becomes 0.25,
        // giving index 1 and fraction 0, so clip 0 plays at full volume instead of every source
        // being silent.
        return speed + (1-speed) * (1f/cliplist.Count);
    }
}
