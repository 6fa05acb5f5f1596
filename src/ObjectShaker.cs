/*
 * Jitters this object by a random offset on each axis, holds the offset for delay seconds, and
 * then snaps it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectShaker : MonoBehaviour
{
    public float r1, r2, delay;

    GameObject obj;
    // Start is called before the first frame update
    void Start()
    {
        obj = gameObject;

        StartCoroutine(Shake(true));
    }

    /// <summary>
    /// Started with true, and v is never changed, so it loops for as long as the coroutine runs.
    /// </summary>
    IEnumerator Shake(bool v)
    {
        while (v)
        {
            float x = Random.Range(r1, r2);
            float y = Random.Range(r1, r2);
            float z = Random.Range(r1, r2);

            // Because the position is restored each cycle, offsets never build up. For example, r1
            // = -0.01 and r2 = 0.01 keep the object within 0.01 of its rest position on each axis.
            Vector3 original = obj.transform.localPosition;

            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x + x,
                                                      obj.transform.localPosition.y + y,
                                                      obj.transform.localPosition.z + z);

            yield return new WaitForSeconds(delay);

            obj.transform.localPosition = original;

            yield return null;
        }

        yield return null;
    }
}
