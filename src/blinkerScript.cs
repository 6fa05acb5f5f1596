/*
 * Blinks this object's material between black and green at a random interval chosen per object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blinkerScript : MonoBehaviour
{
    public GameObject obj;
    public MeshRenderer rend;
    public Material mat_black, mat_green;
    public float range1, range2, delay;

    bool blinking;
    private void Start()
    {
        obj = gameObject;
        rend = obj.GetComponent<MeshRenderer>();

        // The interval is picked once, so each object keeps a steady rhythm but the objects drift
        // apart.
        delay = Random.Range(range1, range2);

        blinking = true;

        StartCoroutine(BlinkRoutine());
    }

    IEnumerator BlinkRoutine()
    {
        while (blinking)
        {
            rend.material = mat_black;
            yield return new WaitForSeconds(delay);
            rend.material = mat_green;
            yield return new WaitForSeconds(delay);

            // This extra frame makes each cycle last 2 × delay plus one frame.
            yield return null;
        }
    }
}
