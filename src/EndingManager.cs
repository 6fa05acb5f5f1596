/*
 * Runs the closing sequence of the game. StartEnding pans the camera outside, plays a distant
 * gunshot, pans to the drawer, and then enables the phone and the drawer. OpenDrawer slides the
 * drawer toward pos_open over duration seconds, using Update. After that delay the gun becomes
 * available. GrabGun swaps the drawer gun for the in-hand gun and pans. It then sets the
 * animator's "pointing" flag, blacks out the view and loads the "credits" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingManager : MonoBehaviour
{
    public GameObject viewblocker;
    public GameObject gun_drawer, gun_inhand;
    public GameObject ui_gun, ui_drawer;

    public phoneManager phone;

    public CameraPanner panner;

    public GameObject drawerparent;

    public AudioSource speaker_standalone;
    public AudioClip sound_distantgunshot, sound_grabgun, sound_opendrawer, sound_cockgun;

    public bool drawerInteractionAllowed = false, gunInteractionAllowed = false;

    public Animator anim;

    /// <summary>
    /// moving starts DrawerMovement, and elapsed is reset to zero in OpenDrawer so each opening
    /// starts from t = 0.
    /// </summary>
    bool moving;
    public GameObject pos_open;
    public float duration;
    float elapsed;
    private void Start()
    {
        // Needs an object named "standalone managers" that carries a phoneManager; this assignment
        // replaces any value set in the inspector.
        phone = GameObject.Find("standalone managers").GetComponent<phoneManager>();
    }

    private void Update()
    {
        DrawerMovement();
    }
    public void StartEnding()
    {
        StartCoroutine(EndingCoroutine());
    }

    IEnumerator EndingCoroutine()
    {
        yield return new WaitForSeconds(1f);

        panner.StartPan("outside");

        yield return new WaitForSeconds(2f);

        speaker_standalone.PlayOneShot(sound_distantgunshot);

        yield return new WaitForSeconds(2f);

        panner.StartPan("drawer");

        yield return new WaitForSeconds(0.5f);

        // Both unlock about 1 + 2 + 2 + 0.5 = 5.5 seconds after StartEnding.
        phone.interactionAllowed = true;
        drawerInteractionAllowed = true;
    }

    public void OpenDrawer()
    {
        ui_drawer.SetActive(false);
        speaker_standalone.PlayOneShot(sound_opendrawer);
        elapsed = 0f;
        moving = true;

        drawerInteractionAllowed= false;

        StartCoroutine(Delayed());
    }

    IEnumerator Delayed()
    {
        // This waits the same duration used by DrawerMovement, so the gun is offered once t has
        // reached 1.
        yield return new WaitForSeconds(duration);

        gunInteractionAllowed = true;
        ui_gun.SetActive(true);

    }

    public void GrabGun()
    {
        speaker_standalone.PlayOneShot(sound_grabgun);

        gun_drawer.SetActive(false);
        gun_inhand.SetActive(true);

        StartCoroutine(FinalRoutine());
    }

    IEnumerator FinalRoutine()
    {
        yield return new WaitForSeconds(1f);

        panner.StartPan("drawer to outside");

        yield return new WaitForSeconds(2f);

        anim.SetBool("pointing", true);
        speaker_standalone.PlayOneShot(sound_cockgun);


        yield return new WaitForSeconds(1f);

        viewblocker.SetActive(true);

        yield return new WaitForSeconds(1f);

        // The credits load five seconds after GrabGun (1 + 2 + 1 + 1).
        SceneManager.LoadScene("credits");

    }

    void DrawerMovement()
    {
        if(moving)
        {
            elapsed += Time.deltaTime ;
            float t = elapsed / duration;
            // Each frame lerps from the drawer's current position, not its starting one, so it
            // eases in. Example with duration 2: at 1 s, t = 0.5 covers half of the remaining gap
            // in that frame. Once t reaches 1, Lerp clamps it and the drawer sits exactly on
            // pos_open.
            drawerparent.transform.localPosition = Vector3.Lerp(drawerparent.transform.localPosition, pos_open.transform.localPosition, t);
        }
    }
}
