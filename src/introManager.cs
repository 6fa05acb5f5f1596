/*
 * Plays the opening cutscene, then hands control to the phone. A timed coroutine switches cameras,
 * places the helicopter, and plays four radio lines with matching subtitles. Meanwhile, Update
 * moves the helicopter every frame at helispeed_1 units per second: upward at first, then
 * rightward once the coroutine sets movingSideways. The coroutine runs about 39.3 seconds before
 * it restores the cursor and sets phone.interactionAllowed.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class introManager : MonoBehaviour
{
    //Only ones booted at the start
    public phoneManager phone;
    public cursorManager cursorManager;
    public CameraPanner panner;

    //Sound keepers
    public AudioSource speaker_intro;
    public AudioSource speaker_dialogue;
    public AudioSource speaker_phoneintro;
    public AudioSource speaker_music;

    //Dialogue keepers
    public TMP_Text subtitle;

    public GameObject helicopter;
    public GameObject helicopter_true;
    public GameObject pos2;

    public Camera cam1;
    public Camera cam2;
    public Camera cam3;

    public AudioClip[] dialogue;
    public float helispeed_1;
    bool moving;
    bool movingSideways;

    // Start is called before the first frame update
    void Start()
    {
        // This replaces any Inspector value with the phoneManager on the object named "standalone
        // managers".
        phone = GameObject.Find("standalone managers").GetComponent<phoneManager>();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        StartCoroutine(MainIntro());

        moving = true;
    }

    // Update is called once per frame
    void Update()
    {
        HeliMovement();
    }

    public IEnumerator MainIntro()
    {
        yield return null;
        speaker_intro.Play();
        yield return new WaitForSeconds(6.69f);
        cam1.enabled = false;
        cam2.enabled = true;
        movingSideways = true;
        // The helicopter jumps to pos2's pose at the camera cut. From the next Update it drifts
        // right at 3.2 units per second.
        helicopter.transform.position = pos2.transform.position;
        helicopter.transform.rotation = pos2.transform.rotation;
        helicopter_true.transform.localScale = new Vector3(28, 28, 28);
        helispeed_1 = 3.2f;

        yield return new WaitForSeconds(3f);

        //dialogue 1
        speaker_dialogue.PlayOneShot(dialogue[0]);
        subtitle.text = "Two players on the roof.\nPermission to open fire?";
        yield return new WaitForSeconds(4.6f);
        subtitle.text = "";
        yield return new WaitForSeconds(2f);
        speaker_dialogue.PlayOneShot(dialogue[1]);
        subtitle.text = "Negative.";
        yield return new WaitForSeconds(1.7f);
        subtitle.text = "";
        yield return new WaitForSeconds(2.8f);
        speaker_dialogue.PlayOneShot(dialogue[2]);
        subtitle.text = "What if they jump ship?\nIt would be unfair.";
        yield return new WaitForSeconds(3.6f);
        subtitle.text = "";
        yield return new WaitForSeconds(2f);
        speaker_dialogue.PlayOneShot(dialogue[3]);
        subtitle.text = "They are going to die anyway.";
        yield return new WaitForSeconds(3.8f);
        subtitle.text = "";

        yield return new WaitForSeconds(.5f);
        speaker_phoneintro.Play();
        yield return new WaitForSeconds(4.6f);

        // The intro track stops only here, after the phone intro has played for 4.6 seconds, at
        // the same moment as the cut to cam3.
        speaker_intro.Stop();
        cam2.enabled = false;
        cam3.enabled = true;
        speaker_music.Play();
        yield return new WaitForSeconds(4);

        // The cursor and phone interaction come back 4 seconds after the music starts.
        cursorManager.SetCursor(true);
        phone.interactionAllowed = true;
    }

    void HeliMovement()
    {
        if (moving == true)
        {
            if (movingSideways == false)
            {
                helicopter.transform.position += Vector3.up * Time.deltaTime * helispeed_1;
            }
            else
            {
                helicopter.transform.position += Vector3.right * Time.deltaTime * helispeed_1;
            }
        }
    }
}
