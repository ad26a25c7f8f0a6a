/*
 * A MonoBehaviour whose Start and Update bodies are empty, so it acts on nothing.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
