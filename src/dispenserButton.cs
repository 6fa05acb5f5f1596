/*
 * Animates a dispenser button press. ButtonPress plays the click at a random pitch between 0.8 and
 * 1 and starts VisualToggle, which slides the button along local x by a small offset and back
 * after duration_toggle; Update carries out the slide each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class dispenserButton : MonoBehaviour
{
    public GameObject obj;
    public AudioSource speaker_buttons;
    bool moving;
    Vector3 pos_start;
    Vector3 pos_end;
    public float duration;
    public float duration_toggle;
    float elapsed;

    void Start()
    {
        obj = this.gameObject;
    }

    private void Update()
    {
        Visuals();
    }

    public void ButtonPress()
    {
        StartCoroutine(VisualToggle());
        speaker_buttons.pitch = Random.Range(0.8f, 1f);
        speaker_buttons.Play();
    }

    public void Visuals()
    {
        if (moving)
        {
            elapsed += Time.deltaTime;
            float perc = elapsed / duration;
            // Vector3.Lerp clamps perc at 1, so the button rests at pos_end once elapsed exceeds
            // duration.
            obj.transform.localPosition = Vector3.Lerp(pos_start, pos_end, perc);
        }
    }

    IEnumerator VisualToggle()
    {
        pos_start = obj.transform.localPosition;
        pos_end = new Vector3(obj.transform.localPosition.x - 0.000085f, obj.transform.localPosition.y, obj.transform.localPosition.z);
        elapsed = 0f;
        moving = true;
        yield return new WaitForSeconds(duration_toggle);

        pos_start = obj.transform.localPosition;
        pos_end = new Vector3(obj.transform.localPosition.x + 0.000085f, obj.transform.localPosition.y, obj.transform.localPosition.z);
        elapsed = 0f;
        moving = true;
    }
}
