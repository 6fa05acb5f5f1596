/*
 * Switches the player's movement, mouse look and footsteps together among three presets. The
 * presets are all on, all off, or look and footsteps on with the CharacterController disabled so
 * the body cannot move.
 */
using UnityEngine;

public class permissions : MonoBehaviour
{
    public MouseLook mouseLookScript;
    public CharacterController playerController;
    public footstep footstepScript;

    public void enablePlayer()
    {
        playerController.enabled = true;
        mouseLookScript.playerCanLookAround = true;
        footstepScript.footstepsEnabled = true;
    }

    public void enablePlayerExceptController()
    {
        playerController.enabled = false;
        mouseLookScript.playerCanLookAround = true;
        footstepScript.footstepsEnabled = true;
    }

    public void disablePlayer()
    {
        playerController.enabled = false;
        mouseLookScript.playerCanLookAround = false;
        footstepScript.footstepsEnabled = false;
    }
}
