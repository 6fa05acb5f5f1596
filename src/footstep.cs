using UnityEngine;

/// <summary>
/// Plays a footstep clip every delay seconds while footstepsEnabled is set and the player walks.
/// </summary>
public class footstep : MonoBehaviour
{
    public AudioSource speaker_footsteps;
    public AudioClip[] sounds_footsteps;
    public float delay = 0.5f;
    public bool footstepsEnabled = true;

    Vector3 lastPosition;
    float elapsed;

    void Start()
    {
        lastPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // The player walks when it has moved since the last frame.
        bool walking = transform.position != lastPosition;
        lastPosition = transform.position;

        if (footstepsEnabled && walking)
        {
            elapsed -= Time.deltaTime;
            if (elapsed <= 0f)
            {
                speaker_footsteps.PlayOneShot(sounds_footsteps[Random.Range(0, sounds_footsteps.Length)]);
                elapsed = delay;
            }
        }
        else
        {
            elapsed = 0f;
        }
    }
}
