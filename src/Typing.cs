using UnityEngine;
using TMPro;

public class Typing : MonoBehaviour
{
    [TextArea(3, 10)]
    public string text;
    public TextMesh tm1;
    public TextMesh tm2;

    public float speed = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Time.time counts from game start, so at speed 0.5 one character appears every 2 seconds;
        // after 10 s, 5 characters show.
        int desiredCharCount = (int) (Time.time * speed);

        // Clamping keeps Substring from throwing once the time passes the text length.
        if (desiredCharCount > text.Length) {
            desiredCharCount = text.Length;
        }

        var displayText = text.Substring(0, desiredCharCount);
        tm1.text = displayText;
        tm2.text = displayText;
    }
}
