/*
 * Plays sound effects and a player loop from one object kept in a static instance. Awake adds one
 * disabled AudioSource per AudioSourceType, loading a clip named after the enum value and setting
 * its pitch. playOnce and playLooped enable a source and set its volume from the stored music
 * volume before playing. stopAudioSources stops everything and records which effects were playing,
 * and playAudioSources restarts only what the last stopAudioSources recorded, so the two go in
 * pairs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

    private class AudioSourceWrapper
    {
        public AudioSource audioSource;
        public AudioClip currentAudioClip;
        /// <summary>
        /// Types missing here get pitch 2, e.g. COIN plays at twice its normal pitch.
        /// </summary>
        private Dictionary<AudioSourceType, float> audioSourceTypeToPtich = new Dictionary<AudioSourceType, float>()
        {
            {AudioSourceType.WINDMILL, 0.35f},
            {AudioSourceType.BOOMERANG, 1f},
            {AudioSourceType.SWAP_POWER_UP, 1f}
        };

        /// <summary>
        /// Only these two types have their own volume; the rest fall back to 0.4 in the play
        /// methods.
        /// </summary>
        private Dictionary<AudioSourceType, float> audioSourceTypeToVolume = new Dictionary<AudioSourceType, float>()
        {
            {AudioSourceType.WHITE_LASER, 0.07f},
            {AudioSourceType.FIRE, 0.2f}
        };
        
        public AudioSourceWrapper(AudioSource audioSource, AudioClip audioClip, AudioSourceType audioSourceType)
        {
            this.audioSource = audioSource;
            if (audioSourceTypeToPtich.ContainsKey(audioSourceType))
            {
                audioSource.pitch = audioSourceTypeToPtich[audioSourceType];
            }
            else
            {
                audioSource.pitch = 2f;
            }
            
            currentAudioClip = audioClip;
            audioSource.clip = currentAudioClip;
        }

        public float getAudioSourceVolume(AudioSourceType audioSourceType)
        {
            // -1 marks a type without its own volume.
            return audioSourceTypeToVolume.ContainsKey(audioSourceType) ? audioSourceTypeToVolume[audioSourceType] : -1f;
        }
    }
    
    public enum AudioSourceType
    {
        BOOMERANG, EXPLOSION_BOX, FIRE, GATE, GLUE_PLATFORM, MAGNES, PENDULUM, PORTAL, ROCKET, STONE, WARNING, WEIGHT, LASER, WINDMILL, ADD_ON, COIN, COLLISION, WHITE_LASER, CRASH, BUTTON, FALLING_CHAIN, DESTROY_HIT, CRASH_WITH_OBSTACLE, SWAP_POWER_UP, TIME_POWER_UP
    }

    public AudioSource playerAudioSource;

    private AudioClip currentPlayerLoopClip;

    public static SoundManager instance;
    
    private Dictionary<AudioSourceType, AudioSourceWrapper> audioSources = new Dictionary<AudioSourceType, AudioSourceWrapper>();
    private List<AudioSourceWrapper> currentAudioSources = new List<AudioSourceWrapper>();

    private float musicVolumeFactor;
    
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroy takes effect at the end of the frame, so the loop below still runs on a
            // duplicate object.
            Destroy(gameObject);
        }      
        
        // One source per enum value, keyed by it; each new enum value gets a source whose clip is
        // looked up by that value's name.
        foreach (AudioSourceType audioSourceType in GetValues<AudioSourceType>())
        {
            
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            AudioClip audioClip = PrefabUtils.getAudioClipFromResources(audioSourceType.ToString());
            // Sources stay disabled until first played.
            audioSource.enabled = false;
            AudioSourceWrapper audioSourceWrapper = new AudioSourceWrapper(audioSource, audioClip, audioSourceType);
            audioSources.Add(audioSourceType, audioSourceWrapper);
        }

        // Read once here, so later changes to the stored music volume apply only to a new
        // instance; e.g. 50 gives a factor of 0.5.
        musicVolumeFactor = PlayerPrefsManager.getMusicVolume() / 100f;
    }

    public void playPlayerLoop(AudioClip clip, float volume = 1f)
    {
        // Restarts only when the clip differs from the current one, checked both ways so null on
        // either side counts as different; the same clip keeps playing uninterrupted and its
        // volume is not updated.
        if ((clip != null && !clip.Equals(currentPlayerLoopClip)) || 
            (currentPlayerLoopClip != null && !currentPlayerLoopClip.Equals(clip)))
        {
            playerAudioSource.clip = clip;
            playerAudioSource.volume = musicVolumeFactor * volume;
            playerAudioSource.Play();
        }

        currentPlayerLoopClip = clip;
    }

    public void stopPlayerLoop()
    {
        // Pause keeps the playback position, unlike the Stop in stopAudioSources.
        playerAudioSource.Pause();
    }
    
    public void playOnce(AudioSourceType audioSourceType)
    {
        audioSources[audioSourceType].audioSource.enabled = true;
        float audioSourceTypeVolume = audioSources[audioSourceType].getAudioSourceVolume(audioSourceType);
        // E.g. with factor 0.5, FIRE plays at 0.5 * 0.2 = 0.1 and COIN at 0.5 * 0.4 = 0.2. Nothing
        // in this class sets loop back to false, so a type once played looped keeps looping here
        // too.
        audioSources[audioSourceType].audioSource.volume = audioSourceTypeVolume != -1 ? musicVolumeFactor *  audioSourceTypeVolume : musicVolumeFactor * 0.4f;
        audioSources[audioSourceType].audioSource.Play();
    }

    public void playLooped(AudioSourceType audioSourceType)
    {
        audioSources[audioSourceType].audioSource.enabled = true;
        audioSources[audioSourceType].audioSource.loop = true;
        float audioSourceTypeVolume = audioSources[audioSourceType].getAudioSourceVolume(audioSourceType);
        audioSources[audioSourceType].audioSource.volume =  audioSourceTypeVolume != -1 ? musicVolumeFactor *  audioSourceTypeVolume : musicVolumeFactor * 0.4f;
        audioSources[audioSourceType].audioSource.Play();
    }

    public void stopAudioSources()
    {
        playerAudioSource.Stop();
        for (int index = 0; index < audioSources.Values.Count; index++)
        {
            // Playing sources are recorded before being stopped so playAudioSources can restart
            // them; ToList builds a new list on each access, in the same order as Values.
            if (audioSources.Values.ToList()[index].audioSource.isPlaying)
            {
                currentAudioSources.Add(audioSources.Values.ToList()[index]);
                audioSources.Values.ToList()[index].audioSource.Stop();
            }
        }
    }

    public void stopAudioSource(AudioSourceType audioSourceType)
    {
        audioSources[audioSourceType].audioSource.Stop();
    }

    public void playAudioSources()
    {
        playerAudioSource.Play();
        for (int index = 0; index < currentAudioSources.Count; index++)
        {
            // Stop rewound these sources, so each restarts from the beginning.
            currentAudioSources[index].audioSource.Play();
        }
        currentAudioSources.Clear();
    }
    
    public static IEnumerable<T> GetValues<T>() 
    {
        // Values come back in declaration order.
        return System.Enum.GetValues(typeof(T)).Cast<T>();
    }
}
