/*
 * Ends the interior scene when the player nears checker. It plays a build-up sound, stops the
 * music, freezes the player, blacks out the view and loads "exterior".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    public GameObject player, checker, viewblocker;
    public Dispenser dispenser;
    public AudioSource speaker_music, speaker_standalone;

    public AudioClip sound_buildup;
    public float threshold;

    /// <summary>
    /// outroStarted keeps the outro from starting more than once.
    /// </summary>
    bool outroStarted;
    private void Update()
    {
        CheckDistance();
    }

    private void CheckDistance()
    {
        if(Vector3.Distance(checker.transform.position, player.transform.position) < threshold)
        {
            if(!outroStarted)
            {
                StartCoroutine(OutroSequence());
                outroStarted = true;
            }
            
        }
    }

    IEnumerator OutroSequence()
    {
        // Timeline from arrival: the build-up plays at 5 s. At 9.6 s the music stops and control
        // is removed. At 10.6 s the scene loads.
        yield return new WaitForSeconds(5f);

        speaker_standalone.PlayOneShot(sound_buildup);
        
        yield return new WaitForSeconds(4.6f);

        speaker_music.Stop();
        

        // Reuses Dispenser's Controls to turn off look, movement and footsteps together.
        dispenser.Controls(false);
        viewblocker.SetActive(true);

        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("exterior");
    }
}
