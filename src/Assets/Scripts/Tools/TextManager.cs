using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

/*
 * Keep tract of the conversation and text flow. See the dialogue document for format.
 * 
 */

public class TextManager : MonoBehaviour
{
    // Use to store the location of the name on the canvas
    public TextMeshProUGUI namePlate;
    // Use to store the location of the text box
    public TextMeshProUGUI textBox;

    // Use to store the text file
    public TextAsset textDoc;

    // Use to store if showing the dialogue
    private bool showingText;

    // Use to store the array with all the texts in the file
    private string[] fullText;

    // Use to store the line number of the current text
    private int currLine;

    // Use to store the current text
    private string[] currText;

    // Use to store the actor for the current text
    private Actor currActor;

    [SerializeField]
    // Use to store the typewriter effect speed
    private float typewriterDelay;

    // Use to store the typewriter effect speed on punctuation
    [SerializeField]
    private float punctuationDelay;

    // Use to store how many characters are visable
    private int currentVisableCharacters;

    // Use to set up the text before everything
    public void Awake()
    {
        // Turn off the canvas
        gameObject.GetComponent<Canvas>().enabled = false;

        // Update the text boxes
        textBox.text = "";
        namePlate.text = "";

        // Split the txt into an array
        fullText = textDoc.text.Split('|');
    }

    // Use to show the text
    public void ShowTextBox()
    {
        // Turn on the canvas
        gameObject.GetComponent<Canvas>().enabled = true;
    }

    // Use to get the trigger's actor
    public void SetActor(Actor actor)
    {
        // Must be set before SetText for the name plate to change. Finish clears it.
        currActor = actor;
    }

    // Use to show the current text
    public void SetText(int line)
    {
        // Show text box
        ShowTextBox();

        // Parse the current text
        currText = fullText[line].Split('\n');

        // Update line with the beginning of text
        currLine = 3;

        // Update the actor
        if (currActor != null)
        {
            // Get the name and color of the actor
            namePlate.text = currActor.actorName;
            namePlate.color = currActor.actorColor;
        }

        // Update the text
        currentVisableCharacters = 0;
        // All characters are hidden before the text is swapped, so the new line does not show at
        // once.
        textBox.maxVisibleCharacters = 0;
        // Each '|' block is split on newlines, and reading starts at its fourth line (index 3). A
        // block needs at least four lines.
        textBox.text = currText[currLine];

        // Turn off player controls
        FindObjectOfType<PlayerController>().enabled = false;
        // Disables player input and stops motion. rb must already be set by
        // PlayerController.Start.
        FindObjectOfType<PlayerController>().rb.velocity = new Vector2(0, 0);

        // Start the dialogue
        showingText = true;
        StartCoroutine(Write());
    }

    // Use to write the text
    IEnumerator Write()
    {
        Debug.Log(currentVisableCharacters);
        // Slight delay before start
        yield return new WaitForSecondsRealtime(0.01f);

        // Iterate the our typewriter effect
        while (currentVisableCharacters < textBox.textInfo.characterCount - 1)
        {
            Debug.Log(currentVisableCharacters);
            char charText = textBox.textInfo.characterInfo[currentVisableCharacters].character;

            // Reveal character
            currentVisableCharacters++;
            // A counter at characterCount - 1 is the line-done marker that ForwardText tests.
            textBox.maxVisibleCharacters++;

            // Add a pause after punctuation
            if (charText == '?' || charText == '.' || charText == '!' || charText == ':' || charText == ';' || charText == ',')
            {
                // Play component's talk sound
                if (currActor != null)
                {
                    // Play the actor ran sound
                    gameObject.PlayAudio(currActor.talkSound);
                }
                // Realtime waits keep typing running even when Time.timeScale is 0.
                yield return new WaitForSecondsRealtime(punctuationDelay);
            }
            else
            {
                // The talk sound plays on every third ordinary character and on each punctuation
                // mark.
                if (currentVisableCharacters % 3 == 0)
                {
                    // Play component's talk sound
                    if (currActor != null)
                    {
                        // Play the actor ran sound
                        gameObject.PlayAudio(currActor.talkSound);
                    }
                }
                yield return new WaitForSecondsRealtime(typewriterDelay);
            }

        }
    }

    // Use to do the forward text UI
    public void ForwardText(InputAction.CallbackContext context)
    {
        // Make sure it is showing text and performing input
        if (showingText && context.performed)
        {

            // If the text is finished then move on to the next line
            if (currentVisableCharacters == textBox.textInfo.characterCount - 1)
            {
                // Increment so that we don't replay
                currLine += 1;

                // If there is more text then show it
                if (currLine < currText.Length)
                {
                    // Update the current text
                    textBox.text = currText[currLine];
                    textBox.maxVisibleCharacters = 0;

                    // Both counters reset so the new line types from the start.
                    currentVisableCharacters = 0;
                    StartCoroutine(Write());
                }
                else
                {
                    // If no more lines then can unpause
                    StartCoroutine(Finish());
                }

            }
            else
            {
                // Show remainder of text
                textBox.maxVisibleCharacters = textBox.textInfo.characterCount;
                // Sets the done marker, so the Write loop exits on its next check and the next
                // press advances.
                currentVisableCharacters = textBox.textInfo.characterCount - 1;
            }
        }

    }

    // Use to return to control
    IEnumerator Finish()
    {
        // Cleared so later typing plays no talk sound until SetActor is called again.
        currActor = null;

        // Hide text
        gameObject.GetComponent<Canvas>().enabled = false;
        // Player controls return 0.1 real seconds after the box hides.
        yield return new WaitForSecondsRealtime(0.1f);

        // Reactivate the player
        FindObjectOfType<PlayerController>().enabled = true;

        // showingText stays true until here, so presses during the pause are ignored.
        showingText = false;
    }
}
