/*
 * Blows up one of five building sets in turn. detonator.turnIndex picks the set's three parallel
 * arrays. Each element then has its intact object hidden and its detonation object shown,
 * particles played and an explosion clip sounded. Physics is released on its first grandchild, and
 * the next element follows 0.4 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class detonationHost : MonoBehaviour
{
    public detonatorButtonMain detonator;

    /// <summary>
    /// In each numbered set, the three arrays are parallel: index i of the particle and
    /// corresponding arrays belongs to index i of the detonation array. Both must be at least as
    /// long as the detonation array.
    /// </summary>
    public GameObject[] detonationArray_1;
    public ParticleSystem[] particleArray_corresponding_1;
    public GameObject[] detonationArray_corresponding_1;


    public GameObject[] detonationArray_2;
    public ParticleSystem[] particleArray_corresponding_2;
    public GameObject[] detonationArray_corresponding_2;


    public GameObject[] detonationArray_3;
    public ParticleSystem[] particleArray_corresponding_3;
    public GameObject[] detonationArray_corresponding_3;


    public GameObject[] detonationArray_4;
    public ParticleSystem[] particleArray_corresponding_4;
    public GameObject[] detonationArray_corresponding_4;


    public GameObject[] detonationArray_5;
    public ParticleSystem[] particleArray_corresponding_5;
    public GameObject[] detonationArray_corresponding_5;

    public GameObject[] currentArray;
    public ParticleSystem[] currentArray_particles;
    public GameObject[] currentArray_corresponding;


    public void RemoteDetonate()
    {
        StartCoroutine(Detonate());
    }
   
    public IEnumerator Detonate()
    {
        // Turn 1 maps to set 1, and turns 3 to 6 map to sets 2 to 5. Any other value leaves the
        // current arrays as they were from the last call.
        switch (detonator.turnIndex)
        {
            case 1:
                currentArray = detonationArray_1;
                currentArray_corresponding = detonationArray_corresponding_1;
                currentArray_particles = particleArray_corresponding_1;
                break;
            case 3:
                currentArray = detonationArray_2;
                currentArray_corresponding = detonationArray_corresponding_2;
                currentArray_particles = particleArray_corresponding_2;
                break;
            case 4:
                currentArray = detonationArray_3;
                currentArray_corresponding = detonationArray_corresponding_3;
                currentArray_particles = particleArray_corresponding_3;
                break;
            case 5:
                currentArray = detonationArray_4;
                currentArray_corresponding = detonationArray_corresponding_4;
                currentArray_particles = particleArray_corresponding_4;
                break;
            case 6:
                currentArray = detonationArray_5;
                currentArray_corresponding = detonationArray_corresponding_5;
                currentArray_particles = particleArray_corresponding_5;
                break;
        }

        for (int i = 0; i < currentArray.Length; ++i)
        {
            // Hides the intact version before showing the detonation version, so both are never
            // active together after this step.
            currentArray_corresponding[i].SetActive(false);
            currentArray[i].SetActive(true);

            GameObject obj = currentArray[i];

            // Expects each detonation object to have a first child with at least two children; the
            // first of these must carry a Rigidbody.
            GameObject one = obj.transform.GetChild(0).transform.GetChild(0).gameObject;
            GameObject two = obj.transform.GetChild(0).transform.GetChild(1).gameObject;

            Rigidbody rig = one.GetComponent<Rigidbody>();

            currentArray_particles[i].Play();

            // A new copy of the explosion speaker is made for each element, so each explosion
            // plays on its own source. The clip index runs from 0 to Length − 1.
            Instantiate(detonator.speaker_explosion).PlayOneShot(detonator.sound_explosions[Random.Range(0, detonator.sound_explosions.Length)]);

            // Turning off kinematic hands the piece to the physics engine, so it starts to fall.
            rig.isKinematic = false;

            // Elements go off 0.4 s apart; a set of five finishes two seconds after the first.
            yield return new WaitForSeconds(.4f);
        }
    }
}
