/*
 * Drives the desk phone, where Interact toggles between picking up and hanging up. Each action
 * swaps the cradle and ear models, plays a handset sound and starts a delayed camera pan. Picking
 * up stops the ring sources, hides the cursor and, 1.2 seconds later, starts a dialogue chosen by
 * dialogueIndex. Hanging up either pans back to the detonator after one second or, once the
 * dialogue manager reports finalreturn, stops the final audio and starts the ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class phoneManager : MonoBehaviour
{
    public EndingManager ending;
    public detonatorButtonMain detonator;
    public dialogueManager dialogue;
    public CameraPanner panner;

    public cursorManager cursormanager;

    public GameObject phone_incradle;
    public GameObject phone_inear;

    public AudioSource speaker_standalone;
    public AudioSource[] speaker_phonerings;
    public AudioSource speaker_hangupdial;

    public AudioClip sound_pickup;
    public AudioClip sound_putdown;

    public AudioSource[] finalArray;

    public GameObject viewblocker;

    public bool inCradle = true;
    public bool interactionAllowed = false;

    public int dialogueIndex;

    // Start is called before the first frame update
    void Start()
    {
        // This replaces any Inspector value with the dialogueManager on the object named
        // "standalone managers".
        dialogue = GameObject.Find("standalone managers").GetComponent<dialogueManager>();
        inCradle = true;
    }

    public void Interact()
    {
        // interactionAllowed is not checked here. The early return keeps a hang-up from falling
        // through into Pickup.
        if (inCradle == false) //if phone isnt in its cradle, hangup
        {
            HangUp();
            return;
        }
        if (inCradle == true) // if phone is in cradle, pickup
        {
            Pickup();
        }
    }

    public void Pickup()
    {

        speaker_standalone.PlayOneShot(sound_pickup);
        phone_incradle.SetActive(false); //in-cradle phone model disabled
        phone_inear.SetActive(true);  //in-ear phone model enabled

        foreach (AudioSource speaker_phonering in speaker_phonerings) //Stop the rings from the cradle!!1!
        {
            speaker_phonering.Stop();
        }

        cursormanager.SetCursor(false);

        StartCoroutine(Pickup_coroutine());

        // After a pickup interactionAllowed stays false, and both HangUp branches also leave it
        // false.
        interactionAllowed = false; // disable cradle interaction
        inCradle = false;
    }

    public void HangUp()
    {
        // finalreturn decides whether this hang-up ends the game. Both branches reset the handset
        // models and flags the same way.
        if (dialogue.finalreturn == false)
        {
            interactionAllowed = false;
            inCradle = true;
            speaker_hangupdial.Stop();
            phone_inear.SetActive(false); //in-ear phone model disabled
            phone_incradle.SetActive(true); //in-cradle phone model enabled
            speaker_standalone.PlayOneShot(sound_putdown);

            StartCoroutine(HangUp_coroutine());



        }
        else
        {
            interactionAllowed = false;
            inCradle = true;
            speaker_hangupdial.Stop();
            phone_inear.SetActive(false);
            phone_incradle.SetActive(true); //in-cradle phone model enabled
            speaker_standalone.PlayOneShot(sound_putdown);
            // Stopping every finalArray source before StartEnding keeps them from playing over the
            // ending.
            foreach (AudioSource fin in finalArray)
            {
                fin.Stop();
            }
            ending.StartEnding();

        }
    }

    IEnumerator Pickup_coroutine()
    {
        yield return new WaitForSeconds(.9f);
        panner.StartPan("outside");
        yield return new WaitForSeconds(.3f);

        // Index 0 starts "the rules" and 1 starts "osha". Index 2 starts "winner" or "loser"
        // depending on detonator.playerwon, and any other value starts no dialogue. This class
        // never changes dialogueIndex.
        if (dialogueIndex == 0)
        {
            dialogue.StartDialogue("the rules");

        }
        else if (dialogueIndex == 1)
        {
            dialogue.StartDialogue("osha");
        }
        else if (dialogueIndex == 2)
        {

            if (detonator.playerwon == true)
            {
                dialogue.StartDialogue("winner");
            }
            else
            {
                dialogue.StartDialogue("loser");
            }
        }
    }

    IEnumerator HangUp_coroutine()
    {
        yield return new WaitForSeconds(1);
        panner.StartPan("detonator");
    }
}
