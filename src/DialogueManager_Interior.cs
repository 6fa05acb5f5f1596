/*
 * Plays the conversation the player hears while seated at the table, then hands control back.
 * Dispenser calls StartDialogue once the player sits. The coroutine then runs a fixed timetable:
 * it alternates clips between the left and right speakers and shows matching subtitles and the
 * dialogue image. It asks the camera panner to pan to "peers" and later to "tray". At the end it
 * calls Dispenser.StandUp.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogueManager_Interior : MonoBehaviour
{
    public Dispenser dispenser;
    public cursorManager cursormanager;

    public CameraPanner_Interior panner;
    public AudioSource speaker_left, speaker_right;
    public AudioClip[] sounds_peers;
    public TMP_Text subtitles;
    public RawImage image;

    public bool finalreturn;
    public string finalstring;

    /// <summary>
    /// Each call starts a new run of the coroutine, so calling it again while one run is still
    /// playing would overlap the two conversations.
    /// </summary>
    public void StartDialogue()
    {
        StartCoroutine(Dialogue_Peers());
    }

    /// <summary>
    /// Clips are taken from sounds_peers at indices 0 to 7 in order, so the array needs at least
    /// eight entries. The waits between lines are fixed numbers and do not depend on the clip
    /// lengths.
    /// </summary>
    IEnumerator Dialogue_Peers()
    {
        yield return new WaitForSeconds(1f);

        speaker_left.PlayOneShot(sounds_peers[0]);
        image.enabled = true;
        subtitles.text = "What do you see from your room?";

        yield return new WaitForSeconds(2.42f);

        panner.StartPan("peers");

        yield return new WaitForSeconds(1f);

        speaker_right.PlayOneShot(sounds_peers[1]);
        subtitles.text = "What?";

        yield return new WaitForSeconds(0.8f);

        speaker_left.PlayOneShot(sounds_peers[2]);
        subtitles.text = "What do you see? All I see is a wall.";

        yield return new WaitForSeconds(3f);

        speaker_right.PlayOneShot(sounds_peers[3]);
        subtitles.text = "You know someone picked the\nroof entrance, right?";

        yield return new WaitForSeconds(3f);

        speaker_left.PlayOneShot(sounds_peers[4]);
        subtitles.text = "Really?";

        yield return new WaitForSeconds(1.15f);

        speaker_right.PlayOneShot(sounds_peers[5]);
        subtitles.text = "Yes.";

        yield return new WaitForSeconds(1.38f);

        speaker_left.PlayOneShot(sounds_peers[6]);
        subtitles.text = "So, where are we?";

        yield return new WaitForSeconds(2.19f);

        speaker_right.PlayOneShot(sounds_peers[7]);
        subtitles.text = "I have no idea.";

        yield return new WaitForSeconds(2f);

        subtitles.text = "";
        image.enabled = false;

        panner.StartPan("tray");

        yield return new WaitForSeconds(1f);

        // This closing line has no audio clip; only the subtitle and the image are shown.
        subtitles.text = "I should check the roof.";
        image.enabled = true;

        yield return new WaitForSeconds(4f);

        image.enabled = false;
        subtitles.text = "";

        yield return new WaitForSeconds(1f);

        // Restores the player's standing position and controls. This ends the seated state that
        // Dispenser set up before it started the dialogue.
        dispenser.StandUp();

    }

    
}
