using TMPro;
using UnityEngine;

/// <summary>
/// Update is empty, but Unity still calls it every frame.
/// </summary>
public class playtestbox : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }
}
