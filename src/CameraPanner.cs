/*
 * Rotates the camera between fixed view objects, also moves it for the two drawer pans, and shows
 * the UI group for the chosen view. StartPan picks a target, resets the timer and plays the pan
 * sound. Pan, run each frame from Update, interpolates from the pose captured at the start toward
 * that target. JankPreventer then stops motion once the duration has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraPanner : MonoBehaviour
{
    public Camera cam;

    public GameObject view_outside;
    public GameObject view_detonator;
    public GameObject view_phone;
    public GameObject view_drawer;

    public GameObject uiparent_detonator;
    public GameObject uiparent_phone;
    public GameObject uiparent_drawer;
    public GameObject uiparent_gun;

    public string activeDirection = "";
    public Vector3 currentPos;
    public Vector3 nextPos;
    public Quaternion currentRot;
    public Quaternion nextRot;
    public float duration;
    public float elapsed;
    public bool changingpos = false;
    public bool moving = false;

    public AudioSource speaker_standalone;
    public AudioSource speaker_pan;
    public AudioClip sound_pan;

    // Start is called before the first frame update
    void Start()
    {
        // The scene opens facing the phone view, and currentRot is stored so that a later pan has
        // a start pose.
        cam.transform.localRotation = view_phone.transform.localRotation;
        currentRot = cam.transform.localRotation;
        StartCoroutine(LateStart());
    }
    IEnumerator LateStart()
    {
        // The detonator UI stays active for the first second and is hidden after that.
        yield return new WaitForSeconds(1f);
        uiparent_detonator.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        Pan();
    }

    public void StartPan(string v)
    {
        activeDirection = v;
        // Cleared for every pan so that only the two drawer cases, which also capture currentPos
        // and nextPos, move the camera's position.
        changingpos = false;
        switch (v)
        {
            case "outside":
                uiparent_detonator.SetActive(false);
                uiparent_phone.SetActive(false);
                nextRot = view_outside.transform.localRotation;
                break;
            case "detonator":
                uiparent_phone.SetActive(false);
                uiparent_detonator.SetActive(true);
                nextRot = view_detonator.transform.localRotation;
                break;
            case "phone":
                uiparent_detonator.SetActive(false);
                uiparent_phone.SetActive(true);
                nextRot = view_phone.transform.localRotation;
                break;
            case "drawer":
                uiparent_detonator.SetActive(false);
                uiparent_phone.SetActive(false);
                uiparent_drawer.SetActive(true);
                nextRot = view_drawer.transform.localRotation;
                currentPos = cam.transform.localPosition;
                nextPos = view_drawer.transform.localPosition;
                changingpos = true;
                break;
            case "drawer to outside":
                uiparent_detonator.SetActive(false);
                uiparent_phone.SetActive(false);
                uiparent_drawer.SetActive(false);
                nextRot = view_outside.transform.localRotation;
                currentPos = cam.transform.localPosition;
                nextPos = view_outside.transform.localPosition;
                changingpos = true;
                break;
            // An unknown direction leaves nextRot at the previous target, so the camera still pans
            // back toward it.
            default:
                break;
        }
        elapsed = 0;
        moving = true;
        // Starting from the camera's present rotation lets a pan begin part way through another
        // without a jump.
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
            // Both Lerp calls clamp t to 0..1, so once elapsed passes duration the camera sits on
            // the target. For example, duration 0.5 and elapsed 0.25 give t 0.5, which is half
            // way.
            float t = elapsed / duration;
            cam.transform.localRotation = Quaternion.Lerp(currentRot, nextRot, t);
            if(changingpos == true)
            {
                cam.transform.localPosition = Vector3.Lerp(currentPos, nextPos, t);
            }
        }
    }

    IEnumerator JankPreventer()
    {
        // The extra 0.1 s lets t reach 1 before motion stops. A pan started after this one has not
        // run its duration yet, and is left to its own timer.
        yield return new WaitForSeconds(duration + 0.1f);
        if (elapsed >= duration)
        {
            moving = false;
        }
    }
}
