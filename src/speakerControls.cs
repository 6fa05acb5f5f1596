using UnityEngine;

public class speakerControls : MonoBehaviour
{
    public AudioSource source;
    public bool muteOnStart;

    public float maxVol;
    public float minVol;

    public float duration;

    float elapsed = 0f; // elapsed time since start of fade
    bool fadingOut;
    bool fadingIn;


    // Start is called before the first frame update
    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();
        // maxVol is always taken from the source's starting volume, before muting, so the
        // inspector value is replaced.
        maxVol = source.volume;

        if (muteOnStart == true)
        {
            source.volume = 0f;
        }
        
    }

    /// <summary>
    /// A fade goes on from the current volume. Lerp clamps t to 0..1. Example: with duration 2, from
    /// minVol, after 0.5 s the volume is a quarter of the way to maxVol. After 2 s it holds at
    /// maxVol. The flag stays set, so the target keeps being reapplied.
    /// </summary>
    public void FadeIn()
    {
        elapsed = Mathf.InverseLerp(minVol, maxVol, source.volume) * duration;
        fadingOut = false;
        fadingIn = true;
    }

    public void FadeOut()
    {
        elapsed = Mathf.InverseLerp(maxVol, minVol, source.volume) * duration;
        fadingIn = false;
        fadingOut = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (fadingIn)
        {
            elapsed += Time.deltaTime;
            float val = elapsed / duration;
            source.volume = Mathf.Lerp(minVol, maxVol, val);
        }

        if (fadingOut)
        {
            elapsed += Time.deltaTime;
            float val = elapsed / duration;
            source.volume = Mathf.Lerp(maxVol, minVol, val);
        }
    }
}
