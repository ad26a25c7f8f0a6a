/*
 * Serializable holder for dialogue sentences, each edited as a multi-line Inspector text area.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    [TextArea(3, 10)]
    public string[] sentences;
}
