/*
 * Turns pointer events on a UI button into calls on the phone and ending managers, which Start
 * finds on the object named "standalone managers". Each action runs only while its manager allows
 * it and the cursor manager reports the cursor visible. The button also swaps the system cursor
 * between the normal and hover textures.
 */
using UnityEngine;

public class ButtonBranchPhone : MonoBehaviour
{
    public EndingManager ending;
    public cursorManager cursormanager;
    public phoneManager phone;

    public string correspondingName;
    public Vector2 hotspot_normal = new Vector2(138, 0);
    public Vector2 hotspot_hover = new Vector2(138, 0);
    public Texture2D cursor_normal;
    public Texture2D cursor_hover;

    public bool isGun = false;
    public bool isDrawer = false;

    void Start()
    {
        ending = GameObject.Find("standalone managers").GetComponent<EndingManager>();
        cursormanager = GameObject.Find("standalone managers").GetComponent<cursorManager>();
        phone = GameObject.Find("standalone managers").GetComponent<phoneManager>();

        Cursor.SetCursor(cursor_normal, hotspot_normal, CursorMode.Auto);

        // Alpha 0 hides the image itself, so the cursor textures are the only visible feedback.
        gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color32(0, 0, 0, 0);
    }


    public void Press()
    {
        if (phone.interactionAllowed && cursormanager.cursorVisible)
        {
            phone.Interact();
            // The hover texture would otherwise stay on after the press, so the normal cursor is
            // put back.
            Cursor.SetCursor(cursor_normal, hotspot_normal, CursorMode.Auto);
        }
    }

    /// <summary>
    /// isGun chooses which ending action this button triggers. After GrabGun the button calls
    /// cursormanager.SetCursor(false).
    /// </summary>
    public void DrawerShit()
    {
        if (isGun)
        {
            if (ending.gunInteractionAllowed && cursormanager.cursorVisible)
            {
                ending.GrabGun();
                cursormanager.SetCursor(false);
            }
        }
        else
        {
            if (ending.drawerInteractionAllowed && cursormanager.cursorVisible)
            {
                ending.OpenDrawer();
            }
        }
    }

    public void HoverEnter()
    {
        if (phone.interactionAllowed && cursormanager.cursorVisible)
        {
            Cursor.SetCursor(cursor_hover, hotspot_hover, CursorMode.Auto);
        }
        
    }
    public void HoverExit()
    {
        Cursor.SetCursor(cursor_normal, hotspot_normal, CursorMode.Auto);
    }
}
