using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types sentences one letter at a time and tells pieces whether typing is still in progress.
/// </summary>
public class TextController : MonoBehaviour
{
    private Queue<string> sentences;  // "Queue" data type is FIRST IN FIRST OUT
    public Text textBox;

    // Check for text in progress
    public bool currentlyTyping;

    // Dialogue Instance
    public Dialogue dialogue;

    // Start is called before the first frame update
    void Start()
    {
        sentences = new Queue<string>();
    }

    public void TriggerDialogue()
    {
        StartDialogue(dialogue);
    }

    IEnumerator DisplayText(string sentence)
    {
        // Pieces read this flag and refuse to snap while it is true.
        currentlyTyping = true;
        textBox.text = "";

        foreach (char letter in sentence.ToCharArray())
        {
            textBox.text += letter;

            // Full stop pause checker
            if (letter == '.')
            {
                // Per-letter delays add up: "Hi, ok." takes 0.025×5 + 0.100 + 0.125 = 0.350
                // seconds.
                yield return new WaitForSeconds(0.125f);
            }
            else if (letter == ',')
            {
                yield return new WaitForSeconds(0.100f);
            }
            else
            {
                yield return new WaitForSeconds(0.025f);
            }
        }

        currentlyTyping = false;
    }

    /// <summary>
    /// Refills the queue from the start, dropping any sentences still waiting.
    /// </summary>
    public void StartDialogue(Dialogue dialogue)
    {
        // Clear out text
        sentences.Clear();

        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // Once the queue is empty, further calls do nothing and the last sentence stays on screen.
        if (sentences.Count == 0)
        {
            return;
        }

        string sentence = sentences.Dequeue();
        // Stops the sentence being typed so two coroutines never write to the box at once; the
        // cut-off one leaves currentlyTyping true until the new one ends.
        StopAllCoroutines();
        StartCoroutine(DisplayText(sentence));
    }
}
