/*
 * Pause-style settings overlay. While viewingAllowed is true, Escape opens or closes it, stopping
 * or restoring movement. While it is open, the scroll wheel changes the mouse sensitivity that
 * MouseLook uses, and the value is shown in text_value.
 */
using TMPro;
using UnityEngine;

public class SettingsManager : MonoBehaviour
{
    public PlayerMovement mov;
    public MouseLook mouselook;

    public float increment, maxSensitivity, minSensitivity;

    public TMP_Text text_value;

    public bool viewingAllowed, viewing;

    public GameObject settingsParent;
    public float originalSpeed;
    // Start is called before the first frame update
    void Start()
    {
        // The speed is captured once here and restored on each close. viewingAllowed starts false
        // until Dispenser turns it on.
        originalSpeed = mov.speed;
        viewingAllowed = false;
    }

    // Update is called once per frame
    void Update()
    {
        text_value.text = mouselook.mouseSensitivity.ToString();
       
        settingsParent.SetActive(viewing);

        WaitForInput();
    }

    public void WaitForInput()
    {
        if(viewingAllowed)
        {
            // The two branches toggle the overlay, so one Escape press opens it and the next press
            // closes it.
            if(Input.GetKeyDown(KeyCode.Escape) && !viewing)
            {
                viewing = true;
                mov.speed = 0;
            }
            else if (Input.GetKeyDown(KeyCode.Escape) && viewing)
            {
                viewing = false;
                mov.speed = originalSpeed;
            }

        }

        if(viewing)
        {
            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {    
                // The bound is checked before the step, so the value can pass it by up to one
                // increment. For example, max 200 with increment 30 goes from 180 to 210.
                if (mouselook.mouseSensitivity < maxSensitivity)
                {
                    mouselook.mouseSensitivity += increment;
                }
            }
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {            
                if (mouselook.mouseSensitivity > minSensitivity)
                {
                    mouselook.mouseSensitivity -= increment;
                }
            }
        }

        
    }
}
