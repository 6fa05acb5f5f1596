/*
 * Invisible UI button that forwards presses to a detonatorButton found by name. It shows a hover
 * cursor only when that button allows interaction and the cursorManager reports a visible cursor.
 */
using UnityEngine;

public class buttonBranch : MonoBehaviour
{
    public string correspondingName;

    detonatorButton branch;

    public cursorManager cursormanager;

    public Vector2 hotspot_normal = new Vector2(138, 0);
    public Vector2 hotspot_hover = new Vector2(138, 0);

    public Texture2D cursor_normal, cursor_hover;
    void Start()
    {
        cursormanager = GameObject.Find("standalone managers").GetComponent<cursorManager>();

        Cursor.SetCursor(cursor_normal, hotspot_normal, CursorMode.Auto);

        // correspondingName must match an existing object's name exactly when Start runs, or
        // branch is null and later calls throw.
        branch = GameObject.Find(correspondingName).GetComponent<detonatorButton>();

        // Alpha 0 makes the button image invisible while it stays on screen for pointer events.
        gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color32(0, 0, 0, 0);
    }

    public void Press()
    {
        // No gating here; any checks are left to detonatorButton.ButtonPress.
        branch.ButtonPress();

     
    }

    public void HoverEnter()
    {
        if(branch.interactionAllowed && cursormanager.cursorVisible)
        {
            Cursor.SetCursor(cursor_hover, hotspot_hover, CursorMode.Auto);
        }
    }

    public void HoverExit()
    {        
        Cursor.SetCursor(cursor_normal, hotspot_normal, CursorMode.Auto);

    }



   
}
