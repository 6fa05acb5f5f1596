/*
 * Locks the cursor, then plays a timed credits sequence and lets Space quit only after it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreditsManager : MonoBehaviour
{
    public GameObject viewblocker;
    public AudioSource speaker_music;

    public bool allowed = false;
    public AudioSource speaker;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        StartCoroutine(Routine());
    }

    // Update is called once per frame
    void Update()
    {
        GetInput();
    }



    void GetInput()
    {
        // Application.Quit has no effect in the editor.
        if (Input.GetKeyDown(KeyCode.Space) && allowed == true)
        {
            Application.Quit();
        }
    }


    /// <summary>
    /// Timeline: music starts at 0.1 s, the second sound at 3.1 s, the blocker is removed at 5.74 s
    /// and quitting is allowed at 6.74 s.
    /// </summary>
    IEnumerator Routine()
    {
        yield return new WaitForSeconds(0.1f);
        speaker_music.Play();
        yield return new WaitForSeconds(3f);
        speaker.Play();
        yield return new WaitForSeconds(2.64f);
        viewblocker.SetActive(false);
        yield return new WaitForSeconds(1f);
        allowed = true;
    }
}
