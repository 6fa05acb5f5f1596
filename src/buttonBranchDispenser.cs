/*
 * Invisible UI button for the two dispenser steps. machine selects the dispenser press (dispense
 * food) or the bowl press (pick up the tray). Each press acts only when the matching Dispenser
 * flag is set and the cursor is visible. It then clears the flag, so each step happens once until
 * Dispenser sets it again.
 */
using UnityEngine;

public class buttonBranchDispenser : MonoBehaviour
{
    public Dispenser dispenser;

    public dispenserButton dispenserbutton;

    public cursorManager cursormanager;
    public phoneManager phone;
    public string correspondingName;

    public Vector2 hotspot_normal = new Vector2(138, 0);
    public Vector2 hotspot_hover = new Vector2(138, 0);

    public Texture2D cursor_normal, cursor_hover;

    public bool machine;
    void Start()
    {
        gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color32(0, 0, 0, 0);
    }

    public void Press()
    {
        if (machine)
        {
            if (dispenser.dispenserInteractionAllowed && cursormanager.cursorVisible)
            {
                // Several steps happen in order here: the button animation or press response, then
                // the food routine, then resetting the cursor image, and finally blocking further
                // presses.
                dispenserbutton.ButtonPress();
                dispenser.DispenseFood();
                Cursor.SetCursor(cursor_normal, hotspot_normal, CursorMode.Auto);
                dispenser.dispenserInteractionAllowed = false;
            }
        }
        else
        {
            if (dispenser.bowlInteractionAllowed && cursormanager.cursorVisible)
            {
                dispenser.PickUpItem();
                // The cursor image is not reset here; ReturnRoutine hides the cursor a frame
                // later.
                dispenser.bowlInteractionAllowed = false;
            }
        }       
    }

    public void HoverEnter()
    {
        if (machine)
        {
            // The hover cursor uses the same gate as Press, so it only hints at clicks that would
            // work.
            if (dispenser.dispenserInteractionAllowed && cursormanager.cursorVisible)
            {
                Cursor.SetCursor(cursor_hover, hotspot_hover, CursorMode.Auto);
            }
        }
        else
        {
            if (dispenser.bowlInteractionAllowed && cursormanager.cursorVisible)
            {
                Cursor.SetCursor(cursor_hover, hotspot_hover, CursorMode.Auto);
            }
        }
    }

    public void HoverExit()
    {
        Cursor.SetCursor(cursor_normal, hotspot_normal, CursorMode.Auto);

    }




}
