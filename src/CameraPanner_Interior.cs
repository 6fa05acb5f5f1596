/*
 * Rotates the interior camera between the peers and tray views. Each pan is timed by elapsed over
 * duration and stopped in JankPreventer after duration plus 0.1 s. This is the same scheme as the
 * outside panner, but without position moves or UI switching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraPanner_Interior : MonoBehaviour
{
    public Camera cam;

    public GameObject view_peers;
    public GameObject view_tray;

    public string activeDirection = "";
    public Quaternion currentRot;
    public Quaternion nextRot;
    public float duration;
    public float elapsed;
    public bool moving = false;

    public AudioSource speaker_pan;

    // Update is called once per frame
    void Update()
    {
        Pan();
    }

    /// <summary>
    /// Lets other code refresh the start rotation without beginning a pan. StartPan also captures
    /// it itself.
    /// </summary>
    public void GetCurrentRot()
    {
        currentRot = cam.transform.localRotation;
    }

    public void StartPan(string v)
    {
        activeDirection = v;
        switch (v)
        {
            case "peers":
                nextRot = view_peers.transform.localRotation;
                break;
            case "tray":
                nextRot = view_tray.transform.localRotation;
                break;
            default:
                break;
        }
        elapsed = 0;
        moving = true;
        currentRot = cam.transform.localRotation;
        speaker_pan.Play();
        Pan();
        StartCoroutine(JankPreventer());
    }

    public void Pan()
    {
        if (moving)
        {
            elapsed += Time.deltaTime;
            float t = elapsed / duration;
            // Quaternion.Lerp clamps t, so frames after the duration hold the target rotation
            // until moving is cleared.
            cam.transform.localRotation = Quaternion.Lerp(currentRot, nextRot, t);
        }
    }

    IEnumerator JankPreventer()
    {
        // A pan started after this one has not run its duration yet, and is left to its own timer.
        yield return new WaitForSeconds(duration + 0.1f);
        if (elapsed >= duration)
        {
            moving = false;
        }
    }
}
