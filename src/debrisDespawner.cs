/*
 * Removes this object after a random delay of 5 to 9 whole seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class debrisDespawner : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Despawn());   
    }

    IEnumerator Despawn()
    {
        // The integer overload of Random.Range excludes its upper bound, so 10 is never chosen.
        yield return new WaitForSeconds(Random.Range(5, 10));
        Destroy(gameObject);
    }


}
