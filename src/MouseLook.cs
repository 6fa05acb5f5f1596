/*
 * First-person mouse look. This object pitches up and down, and playerBody turns left and right.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public bool playerCanLookAround = true;    

    public Transform playerBody;

    private float xRotation;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        // Multiplying by deltaTime keeps turning speed in line with the frame rate.
        // mouseSensitivity is the value SettingsManager changes.
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        if(playerCanLookAround)
        {
            xRotation -= mouseY;
            // Pitch is clamped to ±90 degrees, so the view cannot flip over the top.
            xRotation = Mathf.Clamp(xRotation, -90f, 90f);

            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
            playerBody.Rotate(Vector3.up * mouseX);
        }
    }
}
