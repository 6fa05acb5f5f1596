/*
 * Shows and unlocks the cursor, or hides and locks it. It keeps cursorVisible in step for the
 * button scripts that read it.
 */
using UnityEngine;

public class cursorManager : MonoBehaviour
{
    public AudioSource speaker_enablecursor;
    public bool cursorVisible;

    public void SetCursor(bool v)
    {
        if(v)
        {
            // The sound plays on every call with true, even if the cursor is already visible.
            speaker_enablecursor.Play();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            cursorVisible = true;
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            cursorVisible = false;
        }
    }
}
