/*
 * Drives the interior scene's opening sequence. The intro first locks the cursor and freezes
 * movement, then shows a line and enables the dispenser. buttonBranchDispenser presses call
 * DispenseFood and then PickUpItem. Picking up slides the tray away, returns movement and gives
 * the player the tray in hand. Each frame, Update checks the player's distance to checker; the
 * first time the player is close enough, it seats them, swaps the tray onto the table, opens the
 * door and starts DialogueManager_Interior. That manager calls StandUp when it finishes.
 * dispenserInteractionAllowed and bowlInteractionAllowed are the gates that the button scripts
 * read and clear.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Dispenser : MonoBehaviour
{
    public DialogueManager_Interior dialogue;

    public GameObject door, door_closed, door_open;

    public GameObject player, checker, viewblocker;
    public AudioSource speaker_music;

    public cursorManager cursormanager;

    public CharacterController cntrl;

    public MouseLook mouselook;
    public footstep footsteps;

    public RawImage dialogueimage;
    public TMP_Text subtitles;
    public AudioSource speaker_dialogue, speaker_foodprocessor, speaker_standalone;

    public AudioClip sound_returncamera, sound_pickuptray, sound_sit;

    public GameObject maincamera;
    public GameObject food, tray;

    public float velocity;

    public AudioClip sound_iamstarving;

    public GameObject uibutton_bowl;
    public GameObject trayinhand, trayontable;

    public GameObject pos_standing, pos_sitting;
    public GameObject rot_forward, rot_listening;

    public bool dispenserInteractionAllowed, bowlInteractionAllowed;
    public bool trayMoving;

    public float threshold;

    /// <summary>
    /// Set on the first arrival near checker, so the seating sequence runs only once per scene
    /// load.
    /// </summary>
    bool seated;
    private void Start()
    {
        // The cursor stays locked and movement stays off until IntroSequence enables the dispenser
        // about eight seconds later.
        cursormanager.SetCursor(false);
        Controls(false);

        StartCoroutine(IntroSequence());
    }
    private void Update()
    {
        GetDistance();
        TrayMovement();
    }
    IEnumerator IntroSequence()
    {
        yield return new WaitForSeconds(1f);

        viewblocker.SetActive(false);
        speaker_music.Play();

        yield return new WaitForSeconds(3f);

        speaker_dialogue.PlayOneShot(sound_iamstarving);
        dialogueimage.enabled = true;
        subtitles.text = "I am starving.";

        yield return new WaitForSeconds(3f);

        dialogueimage.enabled = false;
        subtitles.text = "";

        yield return new WaitForSeconds(1f);

        // Shows the cursor after 1 + 3 + 3 + 1 = 8 seconds, and only then opens the dispenser to
        // clicks.
        cursormanager.SetCursor(true);

        dispenserInteractionAllowed = true;

    }

    public void DispenseFood()
    {
       StartCoroutine(DispenseRoutine());
    }

    public void PickUpItem()
    {
        StartCoroutine(ReturnRoutine());
    }

    IEnumerator ReturnRoutine()
    {
        // Waits one frame before hiding the cursor.
        yield return null;

        cursormanager.SetCursor(false);

        // From here on, TrayMovement slides the tray every frame.
        trayMoving = true;

        speaker_standalone.PlayOneShot(sound_pickuptray);

        yield return new WaitForSeconds(1f);

        tray.SetActive(false);

        // Both the camera and the player body are set to a local yaw of -90, so the player faces a
        // known direction when controls come back.
        maincamera.transform.localRotation = Quaternion.Euler(0, -90, 0);
        player.transform.localRotation = Quaternion.Euler(0, -90, 0);

        speaker_standalone.PlayOneShot(sound_returncamera);

        Controls(true);

        // Needs an object named "standalone managers" that carries a SettingsManager. If Find
        // returns null, this line throws.
        GameObject.Find("standalone managers").GetComponent<SettingsManager>().viewingAllowed = true;
        trayinhand.SetActive(true);
    }
    
    /// <summary>
    /// The food appears about 5.11 seconds after the press (1 + 4.11). The bowl button and
    /// bowlInteractionAllowed follow one second later.
    /// </summary>
    IEnumerator DispenseRoutine()
    {
        yield return null;

        yield return new WaitForSeconds(1f);

        speaker_foodprocessor.Play();

        yield return new WaitForSeconds(4.11f);

        food.SetActive(true);

        yield return new WaitForSeconds(1f);

        uibutton_bowl.SetActive(true);

        bowlInteractionAllowed = true;
    }

    private void TrayMovement()
    {
        if (trayMoving)
        {
            // Moves the tray along its own negative right axis at velocity units per second. For
            // example, velocity 0.5 moves it 0.5 units over one second.
            tray.transform.position += tray.transform.right * Time.deltaTime * -velocity;
        }
    }

    private void GetDistance()
    {
        // Only the distance between the two objects is tested; a threshold of 1 triggers when the
        // player is less than one unit from checker.
        if (Vector3.Distance(player.transform.position, checker.transform.position) < threshold)
        {
            if (!seated)
            {
                SitTheFuckDown();
                seated = true;
            }
        }
    }

    private void SitTheFuckDown()
    {
        // Turns off the settings menu and blocks it from reopening while seated.
        GameObject.Find("standalone managers").GetComponent<SettingsManager>().viewingAllowed = false;
        GameObject.Find("standalone managers").GetComponent<SettingsManager>().viewing = false;

        // Controls go off before the player is moved, because an enabled CharacterController can
        // override a direct change of transform position.
        Controls(false);

        player.transform.position = pos_sitting.transform.position;
        player.transform.rotation = pos_sitting.transform.rotation;

        maincamera.transform.rotation = rot_forward.transform.rotation;

        trayinhand.SetActive(false);
        trayontable.SetActive(true);

        speaker_standalone.PlayOneShot(sound_sit);

        // The dialogue coroutine starts here and later ends by calling StandUp.
        dialogue.StartDialogue();

        door_open.SetActive(true);
        door_closed.SetActive(false);
    }

    /// <summary>
    /// Moves only the position back to pos_standing; the rotation set when sitting is kept.
    /// </summary>
    public void StandUp()
    {
        player.transform.position = pos_standing.transform.position;
        Controls(true);
        speaker_standalone.PlayOneShot(sound_returncamera);
        GameObject.Find("standalone managers").GetComponent<SettingsManager>().viewingAllowed = true;
    }

    /// <summary>
    /// Switches mouse look, the character controller and footsteps together, so they are never left
    /// in mixed states by this method.
    /// </summary>
    public void Controls(bool state)
    {
        if (state)
        {
            mouselook.enabled = true;
            cntrl.enabled = true;
            footsteps.enabled = true;
        }
        else
        {
            mouselook.enabled = false;
            cntrl.enabled = false;
            footsteps.enabled = false;
        }
    }
}
