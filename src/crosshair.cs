/*
 * Tints the crosshair brighter when the camera looks at a collider tagged "interactable" within
 * interactionDistance.
 */
using UnityEngine;
using UnityEngine.UI;

public class crosshair : MonoBehaviour
{

    public Camera playerCamera;
    public float interactionDistance = 4f;
    public Image crosshairPanel;
    public Color32 crosshairColor;

    // Update is called once per frame
    void Update()
    {
        // The colour is applied before this frame's raycast, so the panel shows the alpha chosen
        // on the previous frame.
        crosshairPanel.color = crosshairColor;

        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out RaycastHit hit, interactionDistance))
        {
            if (hit.collider.tag == "interactable")
            {
                // Alpha 255 is fully opaque; 110 is the dim idle state used for misses and
                // untagged hits alike.
                crosshairColor.a = 255;
            }
            else
            {
                crosshairColor.a = 110;
            }
        }
        else
        {
            crosshairColor.a = 110;
        }
    }

}
