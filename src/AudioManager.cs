/*
 * Keeps one audio object across scene loads. The first instance to wake becomes the static
 * singleton, survives scene changes and gives each Sound in its list its own AudioSource. Later
 * copies destroy themselves. PlaySound and StopSound look a Sound up by name and drive that
 * Sound's source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    #region Properties
    public static AudioManager Instance
    {
        get { return m_Instance; }
    }
    #endregion

    #region Visuals
    [SerializeField] private List<Sound> m_SoundList = new List<Sound>();
    #endregion

    #region Data
    private static AudioManager m_Instance;
    #endregion

    #region Methods
    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
            Initialize();
            
        }
        else
        {
            // An AudioManager arriving with a later scene is removed, so the AudioSources built by
            // the first instance are the ones kept.
            Destroy(gameObject);
        }
    }

    private void Initialize()
    {
        for (int i = 0; i < m_SoundList.Count; i++)
        {
            Sound sound = m_SoundList[i];
            AudioSource source = gameObject.AddComponent<AudioSource>();

            source.clip = sound.AudioClip;
            source.loop = sound.IsLoop;
            source.playOnAwake = sound.IsPlayOnAwake;
            source.volume = sound.Volume;

            sound.AudioSource = source;
            
            // Sound is a struct, so the local copy holding the new AudioSource has to be written
            // back into the list. Without this, the entries in the list keep no source.
            m_SoundList[i] = sound;

            if (sound.IsPlayOnAwake) sound.AudioSource.Play();
        }
    }

    

    public void PlaySound(string name)
    {
        // This goes through the singleton's list, so it plays a source built in Initialize. The
        // first Sound whose name matches exactly is the one used.
        m_Instance.m_SoundList.Find(sound => sound.SoundName.Equals(name)).AudioSource.Play();
    }

    public void StopSound(string name)
    {
        m_Instance.m_SoundList.Find(sound => sound.SoundName.Equals(name)).AudioSource.Stop();
    }
    #endregion
}
