/*
 * Flashes textToBlink by hiding it for delay seconds and then showing it for delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class blinkingText : MonoBehaviour
{
    public GameObject textToBlink;
    public float delay;

    bool blinking = true;
    void Start()
    {
        StartCoroutine(blinkText());
    }

    public IEnumerator blinkText()
    {
        while (blinking)
        {
            textToBlink.SetActive(false);
            yield return new WaitForSeconds(delay);
            textToBlink.SetActive(true);
            yield return new WaitForSeconds(delay);
            // This adds one frame per cycle on top of the two delays.
            yield return null;
        }

        yield return null;
        
    }
}
