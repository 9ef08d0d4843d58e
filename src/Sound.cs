/*
 * Inspector entry describing one sound: a name used for lookup, the clip, play-on-awake and loop
 * flags, and a volume from 0 to 1. The AudioSource field is not serialized; AudioManager fills it
 * at startup. Because Sound is a struct, a copy taken from a list must be written back for the
 * assignment to persist.
 */
using System;
using UnityEngine;

[Serializable]
public struct Sound
{
    #region Properties
    public string SoundName => m_SoundName;
    public AudioClip AudioClip => m_AudioClip;
    public bool IsPlayOnAwake => m_IsPlayOnAwake;
    public bool IsLoop => m_IsLoop;
    public float Volume => m_Volume;

    public AudioSource AudioSource
    {
        get { return m_AudioSource; }
        set { m_AudioSource = value; }
    }
    #endregion

    #region Visuals
    [SerializeField] private string m_SoundName;
    [SerializeField] private AudioClip m_AudioClip;
    [SerializeField] private bool m_IsPlayOnAwake;
    [SerializeField] private bool m_IsLoop;
    
    [Range(0f, 1f)]
    [SerializeField] private float m_Volume;
    #endregion

    #region Data
    private AudioSource m_AudioSource;
    #endregion
}
