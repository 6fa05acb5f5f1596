/*
 * Turns one keypad press into input for the shared detonatorButtonMain: a letter or number key
 * passes on its value, and the checkmark key submits the coordinate once both halves are filled,
 * then blanks the display 0.2 s later. Start finds its speaker, branch and main by scene object
 * name. Every accepted press also plays a click at a random pitch and a push-in animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class detonatorButton : MonoBehaviour
{
	public string stringvalue;
	public GameObject obj;
	public detonatorButtonMain main;
	public AudioSource speaker_buttons;
	public buttonBranch backtrackBranch;
	public string correspondingName;
	public bool interactionAllowed;
	/// <summary>
	/// Debounce flag: AllowAfterDelay clears it for 0.1 s after each accepted press, and a press
	/// needs both this and interactionAllowed to be true.
	/// </summary>
	public bool interactionAllowed_sub;
	public bool isCheckmark;
	public bool isLetter;
	public bool isNumber;
	bool moving;
	Vector3 pos_start;
	Vector3 pos_end;
	public float duration;
	public float duration_toggle;
	float elapsed;

	void Start ()
	{
		obj = this.gameObject;
		speaker_buttons = GameObject.Find("speaker_detonator buttons").GetComponent<AudioSource>();
		backtrackBranch = GameObject.Find(correspondingName).GetComponent<buttonBranch>();
		main = GameObject.Find("standalone managers").GetComponent<detonatorButtonMain>();
		interactionAllowed = true;
		interactionAllowed_sub = true;
	}

    private void Update()
    {
		Visuals();
    }

    public void ButtonPress()
	{
		if (interactionAllowed && interactionAllowed_sub)
		{
			StartCoroutine(VisualToggle());
			speaker_buttons.pitch = Random.Range(0.8f, 1f);
			speaker_buttons.Play();

			if (!isCheckmark)
			{
				if (isLetter)
				{
					main.EnterLetter(stringvalue);
				}

				if (isNumber)
				{
					// stringvalue must parse as an int, otherwise int.Parse throws.
					main.EnterNumber(stringvalue, int.Parse(stringvalue));
				}
			}
			else if (main.text_x.text != "" && main.text_y.text != "") 
			{
				// The steps after this call still run if SendFinalCoordinates rejects the cell
				// with its error sound, so the display is cleared either way.
				main.SendFinalCoordinates();
				backtrackBranch.HoverExit();
				StartCoroutine(ClearScreenAfterDelay());
			}
			StartCoroutine(AllowAfterDelay());
		}
	}

	public void Visuals()
	{
		if (moving)
		{
			elapsed += Time.deltaTime;
			float perc = elapsed / duration;
			// Vector3.Lerp clamps perc at 1, so once elapsed passes duration the key stays at
			// pos_end.
			obj.transform.localPosition = Vector3.Lerp(pos_start, pos_end, perc);
		}
	}

	IEnumerator VisualToggle()
	{
		pos_start = obj.transform.localPosition;
		pos_end = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.0000727275f);
		elapsed = 0f;
		moving = true;
        // After duration_toggle the key moves back out by the same offset, starting from wherever
        // it is at that moment.
        yield return new WaitForSeconds(duration_toggle);

		pos_start = obj.transform.localPosition;
		pos_end = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.0000727275f);
		elapsed = 0f;
		moving = true;
	}

	IEnumerator AllowAfterDelay()
    {
		interactionAllowed_sub = false;
		yield return new WaitForSeconds(0.1f);
		interactionAllowed_sub = true;
	}

	IEnumerator ClearScreenAfterDelay()
	{
		yield return new WaitForSeconds(0.2f);
		main.text_x.text = "";
		main.text_y.text = "";
	}
}
