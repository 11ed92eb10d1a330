/*
 * Serializable record pairing a labelled Unity audio clip with its source type.
 */
using System;


#region Data Structures

/// <summary>
/// Lets Unity save and edit these public fields.
/// </summary>
[Serializable]
public class AudioClipInfo
{
    public string label;
    public UnityEngine.AudioClip data;
    public AudioSourceType source;

}

#endregion
