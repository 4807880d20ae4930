/*
 * Plays the crane's sound effects from one GameObject and adds AudioSource components to it the
 * first time each sound is needed. Joystick and button input comes in through the two PlayAudio
 * overloads. Hoist input goes to the winch transitional sound. Any other control looks up its
 * SFXInfo entry in the serialized list on the first call, gets a looping source, and is then
 * cached in a dictionary so later calls skip the search. The swing alarm, two-block alarm, hand
 * signals and idle loop each keep their own source. The idle loop follows the component being
 * enabled and disabled, and the winch audio is initialised in Awake before any hoist input can
 * arrive.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Sirenix.OdinInspector;

namespace GalraTix
{
    public class LVAudioManager : MonoBehaviour
    {
        /// <summary>
        /// Fixed target volume for any non-zero joystick input, whatever its size, which is then
        /// capped by each entry's maxVolume; with the default cap of 0.1, a value of 0.01 passes
        /// through unchanged.
        /// </summary>
        [SerializeField] private float joystickVolume = 0.01f;

	    [SerializeField] private AudioClip handSignalsClip; 
        [Range(0f, 1f)]
	    [SerializeField] private float handSignalsVolume = 0.5f;
	    private AudioSource handSignalsAudioSource;

	    [SerializeField] private AudioClip twoBlockClip; 
        [Range(0f, 1f)]
	    [SerializeField] private float twoBlockVolume = 0.5f;
	    private AudioSource twoBlockAudioSource;
        /// <summary>
        /// Lets other code read or replace the two-block source; if it is set to null, the next
        /// PlayTwoBlockAlarm call adds a fresh source.
        /// </summary>
        public AudioSource TwoBlockAudioSource { get => twoBlockAudioSource; set => twoBlockAudioSource = value; }

	    [SerializeField] private AudioClip swingAlarmClip; 
	    [SerializeField][Range(0f, 1f)] private float swingAlarmVolume = 0.5f;
	    private AudioSource swingAlarmAudioSource;

	    [SerializeField] private AudioClip idleClip; 
	    [Range(0f, 1f)]
	    [SerializeField] private float idleVolume = 0.25f;
	    private AudioSource idleAudioSource;

        [Header("Winch Audio")]
        [SerializeField] private SFXTransitional winchAudio;

        /// <summary>
        /// Links one control to its clip and its source; Validate requires exactly one of the two
        /// control fields to be set.
        /// </summary>
        [System.Serializable]
        private class SFXInfo : ISelfValidator
        {
            public VRJoystickActions joystickControl;
            public VRButtonActions buttonControl;

            public AudioClip clip;
            [HideInInspector]
            public AudioSource audioSource; 
            [Range(0f, 0.1f)]
            public float maxVolume = 0.1f;

            public SFXInfo(VRJoystickActions joystickControl)
            {
                this.joystickControl = joystickControl;
            }
            public SFXInfo(VRButtonActions buttonControl)
            {
                this.buttonControl = buttonControl;
            }

            /// <summary>
            /// Uses the absolute value, so negative joystick input gives the same volume as
            /// positive, then caps it at maxVolume. A target of zero fades the source down but
            /// never stops it.
            /// </summary>
            public void PlayClip(float volume, bool lerp = true)
            {
                if (audioSource == null || clip == null) return;

                volume = Mathf.Min(Mathf.Abs(volume), maxVolume);

                if(lerp)
                {
                    // Eases toward the target instead of jumping to it; for example, if
                    // fixedDeltaTime is 0.02 the factor is 0.1, so going from 0 toward 0.01 gives
                    // 0.001 on the first call.
                    audioSource.volume = Mathf.Lerp(audioSource.volume, volume, Time.fixedDeltaTime * 5f);
                } else
                {
                    audioSource.volume = volume;
                }

                if (!audioSource.isPlaying)
                    audioSource.Play();
            }

            /// <summary>
            /// Button variant: does nothing while the source is playing, otherwise plays the clip
            /// once at full maxVolume with no easing.
            /// </summary>
            public void PlayClip()
            {
                if (audioSource == null || clip == null) return;
                if (audioSource.isPlaying) return;
                audioSource.volume = maxVolume;
                audioSource.PlayOneShot(clip);
            }

            public void StopClip()
            {
                if (audioSource == null || clip == null) return;
                if(audioSource.isPlaying)
                    audioSource.Stop();
            }

            /// <summary>
            /// Odin self-validation: it reports an error when both controls are set or when neither
            /// is, and a warning when the clip is missing.
            /// </summary>
            public void Validate(SelfValidationResult result)
            {
                if (joystickControl != VRJoystickActions.NONE && buttonControl != VRButtonActions.NONE)
                {
                    result.AddError("Both the joystick and button control values should not be set.");
                } else if (joystickControl == VRJoystickActions.NONE && buttonControl == VRButtonActions.NONE)
                {
                    result.AddError("Either a joystick or button control needs to be set.");
                }

                if (clip == null)
                {
                    result.AddWarning("SFX clip has not been set.");
                }
            }
        }

        /// <summary>
        /// Edited in the inspector; if several entries match one control, only the first is used,
        /// and after its first use the control is served from the dictionaries below.
        /// </summary>
        [SerializeField] 
        List<SFXInfo> sfxClips = new List<SFXInfo>();
        Dictionary<VRJoystickActions, SFXInfo> joystickAudio = new Dictionary<VRJoystickActions, SFXInfo>();
        Dictionary<VRButtonActions, SFXInfo> buttonAudio = new Dictionary<VRButtonActions, SFXInfo>();

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor. It adds one entry
        /// for each non-NONE joystick and button value that has no entry yet, so entries already
        /// configured are kept.
        /// </summary>
        private void Reset()
        {
            foreach(VRJoystickActions joyStickControl in System.Enum.GetValues(typeof(VRJoystickActions)))
            {
                if (joyStickControl == VRJoystickActions.NONE)
                    continue;
                if (!sfxClips.Any(x => x.joystickControl == joyStickControl))
                {
                    sfxClips.Add(new SFXInfo(joyStickControl));
                }
            }
            foreach(VRButtonActions buttonControl in System.Enum.GetValues(typeof(VRButtonActions)))
            {
                if (buttonControl == VRButtonActions.NONE)
                    continue;
                if (!sfxClips.Any(x => x.buttonControl == buttonControl))
                {
                    sfxClips.Add(new SFXInfo(buttonControl));
                }
            }
        }

        private void Awake()
        {
            winchAudio.Initialilze(gameObject);
        }

        private void OnEnable()
        {
            // Idle sound starts whenever the component is enabled and stops in OnDisable.
            PlayIdle();
        }

        private void OnDisable()
        {
            StopIdle();
        }

        /// <summary>
        /// Hoist input goes straight to the winch. Other controls are served from the cache, or set
        /// up once from sfxClips and then cached.
        /// </summary>
        public void PlayAudio(VRJoystickActions control, float joyValue)
        {
            if (control == VRJoystickActions.NONE)
                return;
            if(control == VRJoystickActions.HOIST)
            {
                winchAudio.UpdateAudio(joyValue);
                return;
            }

            SFXInfo audioExists; 
            if(joystickAudio.TryGetValue(control, out audioExists))
            {
                // Any non-zero input targets joystickVolume, and zero fades the sound toward
                // silence.
                audioExists.PlayClip(joyValue != 0 ? joystickVolume : 0);
                return;
            }

            SFXInfo firstInfo = sfxClips.Where(x => x.joystickControl == control).FirstOrDefault();

            // Only positive input with no matching entry logs an error; zero or negative input
            // returns silently, as does an entry without a clip, which is never cached and so is
            // searched for again on every call.
            if (firstInfo == null && joyValue > 0)
            {
		        Debug.LogError("Missing SFXINFO on LV Audio Manager for " + control.ToString(), gameObject); 
		        return; 
            } else if(firstInfo == null || firstInfo.clip == null)
            {
                return; 
            }

	        // Reuses a source that is already attached so the same entry never gets a second one.
	        if(firstInfo.audioSource == null)
		        firstInfo.audioSource = gameObject.AddComponent<AudioSource>(); 
	        firstInfo.audioSource.loop = true; 
	        firstInfo.audioSource.clip = firstInfo.clip;
            // Safe to add here because TryGetValue above has just shown the key is absent.
            joystickAudio.Add(control, firstInfo);
            firstInfo.PlayClip(joyValue != 0 ? joystickVolume : 0);
        }

        /// <summary>
        /// Same cache-then-setup flow as the joystick overload, but input is treated as on or off
        /// instead of controlling volume.
        /// </summary>
        public void PlayAudio(VRButtonActions control, float buttonValue)
        {
            if (control == VRButtonActions.NONE)
                return;

            SFXInfo audioExists;
            if (buttonAudio.TryGetValue(control, out audioExists))
            {
                // Values at or below 0.01 stop the sound, so 0.005 stops it and 0.5 plays it.
                if (buttonValue <= 0.01f)
                {
                    audioExists.StopClip();
                } else
                {
                    audioExists.PlayClip();
                }
                return;
            }

            SFXInfo firstInfo = sfxClips.Where(x => x.buttonControl == control).FirstOrDefault();

            // Unlike the joystick overload, a missing entry is logged for every value, including
            // zero.
            if (firstInfo == null)
            {
                Debug.LogError("Missing SFX Info on LV Audio Manager for " + control.ToString(), gameObject);
                return;
            }
            if (firstInfo.clip == null)
                return;

            if (firstInfo.audioSource == null)
                firstInfo.audioSource = gameObject.AddComponent<AudioSource>();
            firstInfo.audioSource.loop = true;
            firstInfo.audioSource.clip = firstInfo.clip;
            buttonAudio.Add(control, firstInfo);
            if (buttonValue <= 0.01f)
            {
                firstInfo.StopClip();
            } else
            {
                firstInfo.PlayClip();
            }
        }

        /// <summary>
        /// The swing alarm source is built once and plays the clip without looping; calls made
        /// while it is still sounding do not restart it.
        /// </summary>
        public void PlaySwingAlarm()
        {
	        if(swingAlarmAudioSource == null)
	        {
		        swingAlarmAudioSource = gameObject.AddComponent<AudioSource>();
		        swingAlarmAudioSource.clip = swingAlarmClip;
		        swingAlarmAudioSource.volume = swingAlarmVolume;
		        swingAlarmAudioSource.playOnAwake = false;
	        }
	
	        if (swingAlarmAudioSource.isPlaying)
		        return;
	
	        swingAlarmAudioSource.Play();
        }

        /// <summary>
        /// Passing true starts a looping alarm unless it is already playing, and passing false
        /// stops it at once.
        /// </summary>
        public void PlayTwoBlockAlarm(bool isPlaying)
        {
	        if(twoBlockAudioSource == null)
	        {
		        twoBlockAudioSource = gameObject.AddComponent<AudioSource>();
		        twoBlockAudioSource.clip = twoBlockClip;
		        twoBlockAudioSource.volume = twoBlockVolume;
		        twoBlockAudioSource.playOnAwake = false;
	        }

	        if(!isPlaying)
	        {
		        twoBlockAudioSource.Stop();
		        return; 
	        } 
	
	        if (twoBlockAudioSource.isPlaying)
		        return;

	        twoBlockAudioSource.Play();
	        twoBlockAudioSource.loop = true;
        }

        /// <summary>
        /// Volume and clip are reapplied on every enable, so the loop restarts from the beginning
        /// using the current inspector values.
        /// </summary>
        private void PlayIdle()
        {
	        if(idleAudioSource == null)
		        idleAudioSource = gameObject.AddComponent<AudioSource>();
        
	        idleAudioSource.volume = idleVolume;
	        idleAudioSource.clip = idleClip;
	        idleAudioSource.loop = true;
	        idleAudioSource.Play(); 
        }

        private void StopIdle()
        {
	        if(idleAudioSource == null)
		        return; 
        
	        idleAudioSource.Stop();
        }

        /// <summary>
        /// The passed clip replaces the source's clip on every call, but Play is called only when
        /// the source is not already playing.
        /// </summary>
        public void PlayHandSignals(AudioClip handSignalsClip)
        {
	        if(handSignalsAudioSource == null)
	        {
		        handSignalsAudioSource = gameObject.AddComponent<AudioSource>();
		        handSignalsAudioSource.volume = handSignalsVolume;
		        handSignalsAudioSource.playOnAwake = false;
	        }

            handSignalsAudioSource.clip = handSignalsClip;
	
	        if (handSignalsAudioSource.isPlaying)
		        return;
	
	        handSignalsAudioSource.Play();
        }
    }
}
