/*
 * Jitters this object's local position, picking random X and Y values from the two Inspector
 * ranges every delay seconds plus one frame. Nothing here clears textShaking, so the loop runs for
 * as long as the coroutine lives.
 */
using System.Collections;
using UnityEngine;

public class monologueshaker : MonoBehaviour
{
    public GameObject text;
    bool textShaking;

    float posX;
    float posZ;

    public float delay;

    public float posX_value1;
    public float posX_value2;

    [Space]
    public float posZ_value1;
    public float posZ_value2;


    // Start is called before the first frame update
    void Start()
    {
        text = this.gameObject;
        textShaking = true;  
        StartCoroutine(shakeTheText());
    }

    public IEnumerator shakeTheText()
    {
        while (textShaking == true)
        {
            posX = Random.Range(posX_value1, posX_value2);
            posZ = Random.Range(posZ_value1, posZ_value2);
            // posZ goes into the Y component, and the local Z is kept.
            text.transform.localPosition = new Vector3(posX, posZ, text.transform.localPosition.z);

            yield return new WaitForSeconds(delay);
            yield return null;
        }



        yield return null;
    }
}
