/*
 * A MonoBehaviour whose Start and Update bodies are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class T : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
