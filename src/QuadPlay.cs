using UnityEngine;

/// <summary>
/// Holds only empty Unity callbacks, so it has no effect on the scene.
/// </summary>
public class quadPlay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start(){
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
