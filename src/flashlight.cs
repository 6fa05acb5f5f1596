/*
 * Holds the flashlight state: TurnOffFlashlight switches it off, hides its object and blocks use,
 * while flashlightDelay blocks use for one second and then allows it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flashlight : MonoBehaviour
{
    public GameObject flashlightObject;
    public AudioSource speaker_flashlight;
    public AudioClip sound_flashlightOn;
    public AudioClip sound_flashlightOff;
    public bool playerCanUseFlashlight;
    public bool flashlightEnabled;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TurnOffFlashlight()
    {
        flashlightEnabled = false;
        flashlightObject.SetActive(false);
        playerCanUseFlashlight = false;
    }

    public IEnumerator flashlightDelay()
    {
        playerCanUseFlashlight = false;
        yield return new WaitForSeconds(1f);
        // Sets the flag to true after the wait even if TurnOffFlashlight ran in the meantime.
        playerCanUseFlashlight = true;
    }
}
