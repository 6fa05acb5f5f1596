/*
 * Each frame casts a ray from the player camera along its forward axis, up to RayCastDistance, and
 * records whether the first collider hit is tagged "button". A Fire1 press then checks that flag.
 */
using UnityEngine;
 
public class ButtonPress : MonoBehaviour
{
 
    public float RayCastDistance;
    public Camera PlayerCamera;
    private bool CanPressButton;
     
    // Use this for initialization
    void Start ()
    {
    }
     
    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(PlayerCamera.transform.position, PlayerCamera.transform.forward, out hit, RayCastDistance))
        {
            if(hit.collider.tag == "button")
            {
                CanPressButton = true;
            }
            else
            {
                CanPressButton = false;
            }
        }
        else if(CanPressButton == true)
        {
            CanPressButton = false;
        }
        if(Input.GetButtonDown("Fire1"))
        {
            if(CanPressButton == true)
            {
            }
        }
    }
}
