/*
 * Holds a list of video clips assigned in the Unity Inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class Mainmenuvideomanager : MonoBehaviour
{
    [SerializeField] private List<VideoClip> m_Clips;

    private void Awake()
    {
        
    }
}
