/*
 * Runs the title screen. It locks the cursor, plays an intro of logo, music and two fades, and
 * then accepts Space to start. Starting fades out the sound and fades trans2 to black, then loads
 * the "interior" scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public speakerControls speaker;
    public transition trans, trans2;
    public GameObject ratchetlogo, viewblocker;

    public AudioSource speaker_music;

    public bool allowed;
    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        StartCoroutine(IntroSequence());
    }

    private void Update()
    {
        GetInput();
    }

    public void GetInput()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (allowed)
            {
                StartGame();
                // Clearing allowed means later Space presses cannot start the game a second time.
                allowed = false;
            }   
        }
    }

    public void StartGame()
    {
        speaker.FadeOut();

        // The speed is set before the fade begins, so this fade runs at 0.5 whatever the inspector
        // held.
        trans2.transitionSpeed = 0.5f;
        trans2.FadeToBlack();

        StartCoroutine(StartAfterDelay());
    }

    IEnumerator StartAfterDelay()
    {
        yield return new WaitForSeconds(2f);


        SceneManager.LoadScene("interior");
    }

    /// <summary>
    /// Space is accepted only after one frame plus 1 + 2 + 1 + 0.5 = 4.5 seconds.
    /// </summary>
    IEnumerator IntroSequence()
    {
        yield return null;

        yield return new WaitForSeconds(1f);
        ratchetlogo.SetActive(true);
        viewblocker.SetActive(false);
        speaker_music.Play();

        yield return new WaitForSeconds(2f);

        trans.FadeToOpaque();

        yield return new WaitForSeconds(1f);

        trans2.FadeToOpaque();

        yield return new WaitForSeconds(0.5f);

        allowed = true;

    }
}
