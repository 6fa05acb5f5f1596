using UnityEngine;

/// <summary>
/// Walks the player with the Horizontal and Vertical axes, along its own right and forward, at speed
/// units a second. SettingsManager sets speed to 0 while the pause panel is open.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public CharacterController controller;

    public float speed = 12f;

    // Update is called once per frame
    void Update()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);
    }
}
