/*
 * Plays scripted phone dialogues in which each coroutine pairs a voice clip with a subtitle and
 * waits a fixed time before the next line; ReturnPhone then hands control back to the phone
 * screen. StartDialogue picks the script by alias. For "osha" it first calls GetString, which
 * takes a random remaining enemy building from detonatorButtonMain and turns its key into the
 * label spoken in that script. ReturnPhone also advances phone.dialogueIndex, and the win and lose
 * scripts set finalreturn before returning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class dialogueManager : MonoBehaviour
{
    public detonatorButtonMain detonator;
    public GameObject screencanvas;
    public cursorManager cursormanager;
    public phoneManager phone;
    public CameraPanner panner;

    public AudioSource speaker_hangupdial;
    public AudioSource speaker_dialogue;
    public AudioSource speaker_phonecalltenant;

    public AudioClip[] sounds_rules;
    public AudioClip[] sounds_lies;
    public AudioClip sound_completemiss;
    public AudioClip sound_iamconnectingyou;
    public AudioClip sound_winner;
    public AudioClip sound_loser;

    public TMP_Text subtitles;
    public RawImage image;

    public bool finalreturn;
    public string finalstring;

    /// <summary>
    /// Hides the dialogue image, the subtitles and the screen canvas; ReturnPhone shows the canvas
    /// again once a script ends.
    /// </summary>
    void Start()
    {
        screencanvas.SetActive(false);
        image.enabled = false;
        subtitles.text = "";
    }

    /// <summary>
    /// An alias that is not listed does nothing.
    /// </summary>
    public void StartDialogue(string alias)
    {
        switch (alias)
        {
            case "the rules":
                StartCoroutine(Dialogue_Rules());
                break;
            case "osha":
                GetString();
                StartCoroutine(Dialogue_OSHA());
                break;
            case "loser":
                StartCoroutine(Dialogue_WinState(false));
                break;
            case "winner":
                StartCoroutine(Dialogue_WinState(true));
                break;
        }
    }

    /// <summary>
    /// Needs at least four clips in sounds_rules, indexed 0 to 3.
    /// </summary>
    IEnumerator Dialogue_Rules()
    {
        speaker_dialogue.PlayOneShot(sounds_rules[0]);
        image.enabled = true;
        subtitles.text = "The rules are simple:";
        yield return new WaitForSeconds(2.5f);

        speaker_dialogue.PlayOneShot(sounds_rules[1]);
        subtitles.text = "One hundred cells. Twenty five buildings.\nFive shots per turn.";
        yield return new WaitForSeconds(6f);

        speaker_dialogue.PlayOneShot(sounds_rules[2]);
        subtitles.text = "Five consecutive misses earns\nthe opponent a phone call.";
        yield return new WaitForSeconds(5.5f);

        speaker_dialogue.PlayOneShot(sounds_rules[3]);
        subtitles.text = "First one to detonate all the\nopponent's buildings wins.";
        yield return new WaitForSeconds(5f);

        StartCoroutine(ReturnPhone());
    }

    /// <summary>
    /// Needs eight clips in sounds_lies. The "You are not supposed to be here" line starts no clip
    /// of its own.
    /// </summary>
    IEnumerator Dialogue_OSHA()
    {
        image.enabled = true;
        speaker_dialogue.PlayOneShot(sound_completemiss);
        subtitles.text = "Complete miss.";
        yield return new WaitForSeconds(1.5f);

        speaker_dialogue.PlayOneShot(sound_iamconnectingyou);
        subtitles.text = "I am connecting you to one of\nthe opponent's tenants.";
        yield return new WaitForSeconds(5.7f);

        // The image stays hidden while speaker_phonecalltenant plays and is shown again for the
        // conversation.
        subtitles.text = "";
        image.enabled = false;
        speaker_phonecalltenant.Play();
        yield return new WaitForSeconds(5.9f);

        image.enabled = true;
        subtitles.text = "Who is this?";
        speaker_dialogue.PlayOneShot(sounds_lies[0]);
        yield return new WaitForSeconds(1.38f);

        subtitles.text = "Hello. I am from the Occupational Safety\nand Health Administration.";
        speaker_dialogue.PlayOneShot(sounds_lies[1]);
        yield return new WaitForSeconds(4.5f);

        subtitles.text = "I am terribly sorry.\nIt seems there has been a mix-up.";
        speaker_dialogue.PlayOneShot(sounds_lies[2]);
        yield return new WaitForSeconds(3.11f);

        subtitles.text = "You are not supposed to be here.\nYou will be evacuated.";
        yield return new WaitForSeconds(3.57f);

        subtitles.text = "Oh my God! Really?";
        speaker_dialogue.PlayOneShot(sounds_lies[3]);
        yield return new WaitForSeconds(1.84f);

        subtitles.text = "Yes.";
        speaker_dialogue.PlayOneShot(sounds_lies[4]);
        yield return new WaitForSeconds(0.92f);

        subtitles.text = "I just need to know\nwhich building you're in.";
        speaker_dialogue.PlayOneShot(sounds_lies[5]);
        yield return new WaitForSeconds(4.5f);

        // finalstring is already set here, because StartDialogue calls GetString first; if
        // GetString matched no key, the previous label is shown.
        subtitles.text = "It's building " + finalstring + ". Please-";
        speaker_dialogue.PlayOneShot(sounds_lies[6]);
        yield return new WaitForSeconds(3.29f);

        subtitles.text = "Thanks.";
        speaker_dialogue.PlayOneShot(sounds_lies[7]);
        yield return new WaitForSeconds(0.8f);

        StartCoroutine(ReturnPhone());
    }

    /// <summary>
    /// Both outcomes run the same steps with a different clip and subtitle, and both set
    /// finalreturn before ReturnPhone.
    /// </summary>
    IEnumerator Dialogue_WinState(bool s)
    {
        if (s)
        {
            yield return new WaitForSeconds(1f);
            image.enabled = true;
            speaker_dialogue.PlayOneShot(sound_winner);
            subtitles.text = "Winner.";
            yield return new WaitForSeconds(1.5f);
            finalreturn = true;
            StartCoroutine(ReturnPhone());
        }
        else
        {
            yield return new WaitForSeconds(1f);
            image.enabled = true;
            speaker_dialogue.PlayOneShot(sound_loser);
            subtitles.text = "Loser.";
            yield return new WaitForSeconds(1.5f);
            finalreturn = true;
            StartCoroutine(ReturnPhone());
        }
    }

    /// <summary>
    /// Plays the hang-up sound, clears the dialogue and pans to the phone; after 1 s it restores
    /// the canvas, cursor and phone input, then moves phone.dialogueIndex on by one.
    /// </summary>
    IEnumerator ReturnPhone()
    {
        speaker_hangupdial.Play();
        subtitles.text = "";
        image.enabled = false;
        yield return new WaitForSeconds(1.5f);
        panner.StartPan("phone");
        yield return new WaitForSeconds(1f);

        screencanvas.SetActive(true);
        cursormanager.SetCursor(true);
        phone.interactionAllowed = true;
        phone.dialogueIndex += 1;
    }

    /// <summary>
    /// Parses a random entry of the enemy's available buildings as an int, so the list must not be
    /// empty and every entry must be an integer string. The key is y_value followed by x_value, so
    /// letter c (3) and number 1 give 31, which maps to "C1". A key with no matching case leaves
    /// finalstring unchanged.
    /// </summary>
    public void GetString()
    {
        int randomValue = Random.Range(0, detonator.availableBuildingsList_enemy.Count);
        int buildingKey = int.Parse(detonator.availableBuildingsList_enemy[randomValue]);

        switch (buildingKey)
        {
            case 13:
                finalstring = "A3";
                break;

            case 31:
                finalstring = "C1";
                break;
            case 33:
                finalstring = "C3";
                break;
            case 35:
                finalstring = "C5";
                break;
            case 37:
                finalstring = "C7";
                break;
            case 38:
                finalstring = "C8";
                break;
            case 39:
                finalstring = "C9";
                break;

            case 15:
                finalstring = "A5";
                break;

            case 41:
                finalstring = "D1";
                break;
            case 43:
                finalstring = "D3";
                break;

            case 65:
                finalstring = "F5";
                break;
            case 67:
                finalstring = "F7";
                break;
            case 68:
                finalstring = "F8";
                break;
            case 69:
                finalstring = "F9";
                break;

            case 16:
                finalstring = "A6";
                break;

            case 81:
                finalstring = "H1";
                break;
            case 82:
                finalstring = "H2";
                break;
            case 83:
                finalstring = "H3";
                break;
            case 84:
                finalstring = "H4";
                break;
            case 87:
                finalstring = "H7";
                break;
            case 89:
                finalstring = "H9";
                break;

            case 53:
                finalstring = "E3";
                break;

            case 97:
                finalstring = "I7";
                break;
            case 99:
                finalstring = "I9";
                break;

            case 66:
                finalstring = "F6";
                break;
        }
    }
}
