/*
 * Plays named or given clips on one of seven audio sources, chosen by each clip's source type.
 * Calls by label look the clip up in globalAudioList. One-shot calls layer a clip onto its source,
 * while looping calls replace the source's clip. The Stop methods silence fixed groups of sources,
 * and PauseAllGameSounds records which sources were playing so that ResumeAllGameSounds can
 * restart just those.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundController : MonoBehaviour {

  public AudioSource      source_ambiance;
	public AudioSource	    source_music;
	public AudioSource 	    source_voice;
	public AudioSource      source_ui;
	public AudioSource     	source_fx1;
	public AudioSource 	    source_fx2;
  public AudioSource      source_fx3;

  public AudioClipInfo[]  globalAudioList;

  /// <summary>
  /// Built anew on each pause and set to null after a resume that had sources to restart.
  /// </summary>
  private List<AudioSource> paused_sources;
  [HideInInspector]
  public bool soundsPaused = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  public void PlayOneShot(string audioLabel)
  {
    AudioClipInfo aClipInfo = GetClipInfo (audioLabel);
    
    if (aClipInfo != null)
    {
      // A source type with no matching case comes back null and reaches the error branch below.
      AudioSource audio_source = GetAudioSource(aClipInfo.source);
      AudioClip audio_clip = aClipInfo.data;
      if (audio_clip != null && audio_source != null)
      {
        // Clears any looping flag left by PlayAndLoop, so a looped clip on this source stops
        // repeating; the one-shot itself plays alongside it.
        audio_source.loop = false;
        audio_source.PlayOneShot(audio_clip);
      }
      else 
      {
        Debug.LogError ("Error PlayOneShot(Global): Clip Or Source Not Set");
      }
    }
    else
    {
      Debug.LogError ("Error PlayOneShot(Global): ClipInfo Not Found " + audioLabel);
    }
  }

  public void PlayOneShot(AudioClipInfo clipInfo)
  {
    // Same checks as the overload that takes a label, without the list search.
    AudioSource audio_source = GetAudioSource(clipInfo.source);
    AudioClip audio_clip = clipInfo.data;
    if (audio_clip != null && audio_source != null)
    {
      audio_source.loop = false;
      audio_source.PlayOneShot(audio_clip);
    }
    else 
    {
      Debug.LogError ("Error PlayOneShot(Local): Clip Or Source Not Set");
    }
  }

  public void PlayAndLoop(string audioLabel)
	{
    AudioClipInfo aClipInfo = GetClipInfo (audioLabel);
    
    if (aClipInfo != null)
    {
      AudioSource audio_source = GetAudioSource(aClipInfo.source);
      AudioClip audio_clip = aClipInfo.data;
      if (audio_clip != null && audio_source != null)
      {
        // Play starts the newly assigned clip from the beginning, replacing whatever this source
        // was playing.
        audio_source.clip = audio_clip;
        audio_source.loop = true;
        audio_source.Play();
      }
      else
      {
        Debug.LogError ("Error PlayAndLoop(Global): Clip Or Source Not Set");
      }
    }
    else
    {
      Debug.LogError ("Error PlayAndLoop(Global): ClipInfo Not Found");
    }
	}

  public void PlayAndLoop(AudioClipInfo clipInfo)
  {
    AudioSource audio_source = GetAudioSource(clipInfo.source);
    AudioClip audio_clip = clipInfo.data;
    if (audio_clip != null && audio_source != null)
    {
      audio_source.clip = audio_clip;
      audio_source.loop = true;
      audio_source.Play();
    }
    else 
    {
      Debug.LogError ("Error PlayAndLoop(Local): Clip Or Source Not Set");
    }
  }

  private AudioClipInfo GetClipInfo(string audioLabel)
  {   
    AudioClipInfo audioInfo = null;
    // Linear search; with duplicate labels the first entry wins, and an unknown label gives null.
    foreach (AudioClipInfo inAudioInfo in globalAudioList)
    {
      if (inAudioInfo.label == audioLabel)
      {
        audioInfo = inAudioInfo;
        break;
      }
    }
    
    return audioInfo;
  }

  private AudioSource GetAudioSource(AudioSourceType sourceType)
  {
    AudioSource returnSource = null;

    // Each enum case listed here maps to one field; any other value leaves the result null.
    switch(sourceType) 
    {
      case AudioSourceType.AMBIANCE:
        returnSource = source_ambiance;
        break;
      case AudioSourceType.FX1:
        returnSource = source_fx1;
        break;
      case AudioSourceType.FX2:
        returnSource = source_fx2;
        break;
      case AudioSourceType.FX3:
        returnSource = source_fx3;
        break;
      case AudioSourceType.MUSIC:
        returnSource = source_music;
        break;
      case AudioSourceType.VOICE:
        returnSource = source_voice;
        break;
      case AudioSourceType.UI:
        returnSource = source_ui;
        break;
    }

    return returnSource;
  }

  public void StopAllSounds ()
  {
    source_ambiance.Stop();
    source_music.Stop();
    source_voice.Stop();
    source_ui.Stop();
    source_fx1.Stop();
    source_fx2.Stop();
    source_fx3.Stop();
  }
  /// <summary>
  /// Leaves the music and UI sources running.
  /// </summary>
  public void StopFXSounds ()
  {
    source_ambiance.Stop();
    source_voice.Stop();
    source_fx1.Stop();
    source_fx2.Stop();
    source_fx3.Stop();
  }
  public void StopMusic ()
  {
    source_music.Stop();
  }

  /// <summary>
  /// The UI source is not checked, so interface sounds keep playing during a pause.
  /// </summary>
  public void PauseAllGameSounds ()
  {
    // Replaced on each call; a second call before resuming finds the paused sources no longer
    // playing and stores an empty list, which drops the first one.
    paused_sources = new List<AudioSource>();
    if (source_ambiance.isPlaying)
    {
      paused_sources.Add(source_ambiance);
    }
    if (source_music.isPlaying)
    {
      paused_sources.Add(source_music);
    }
    if (source_voice.isPlaying)
    {
      paused_sources.Add(source_voice);
    }
    if (source_fx1.isPlaying)
    {
      paused_sources.Add(source_fx1);
    }
    if (source_fx2.isPlaying)
    {
      paused_sources.Add(source_fx2);
    }
    if (source_fx3.isPlaying)
    {
      paused_sources.Add(source_fx3);
    }

    foreach (AudioSource inSource in paused_sources)
    {
      inSource.Pause();
    }

    soundsPaused = true;
  }
  public void ResumeAllGameSounds ()
  {
    // If nothing was playing at pause time, the list is empty and there is nothing to play.
    if (paused_sources != null && paused_sources.Count > 0)
    {
      foreach (AudioSource inSource in paused_sources)
      {
        // Restarts each source recorded at pause time, including any that a Stop method stopped in
        // the meantime.
        inSource.Play();
      }
      paused_sources.RemoveRange(0, paused_sources.Count-1);      
      paused_sources = null;
    }
    soundsPaused = false;
  }

  /// <summary>
  /// Returns 0 and logs an error when the label or its clip is missing.
  /// </summary>
  public float GetSoundLength (string audioLabel)
  {
    AudioClipInfo aClipInfo = GetClipInfo (audioLabel);
    float fLength = 0f;
    
    if (aClipInfo != null)
    {
      AudioClip audio_clip = aClipInfo.data;
      if (audio_clip != null)
      {
        fLength = audio_clip.length;
      }
      else 
      {
        Debug.LogError ("Error GetSoundLength: Clip Or Source Not Set");
      }
    }
    else
    {
      Debug.LogError ("Error GetSoundLength: ClipInfo Not Found");
    }

    return fLength;
  }
}
