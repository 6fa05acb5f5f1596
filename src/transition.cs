/*
 * Fades a full-screen RawImage by changing the alpha of a stored color and copying that color to
 * the image at the top of every Update. The public methods pick which fade runs. FadeToBlack and
 * FadeToWhite raise alpha toward 1, FadeToOpaque and FadeToOpaqueFromWhite lower it toward 0, and
 * the two Cut methods clear every fade and set alpha at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class transition : MonoBehaviour
{
    public RawImage viewblocker;
    public float transitionSpeed;
    public float transitionSpeed_white;

    public Color color;

    bool fadeToBlack;
    bool fadeToOpaque;
    bool fadeToOpaqueFromWhite;
    bool fadeToWhite;

    // Update is called once per frame
    void Update()
    {
        // The copy happens before this frame's fade step, so the image shows the alpha from the
        // previous frame.
        viewblocker.color = color;

        // Fade flags stay set after a fade finishes, so these alpha checks are what stop further
        // steps.
        if (fadeToBlack == true && color.a < 1f)
        {
            FadingToBlack();
        }

        if (fadeToOpaque == true && color.a > 0f)
        {
            FadingToOpaque();
        }

    }
    public void FadeToBlack()
    {
        fadeToWhite = false;
        fadeToOpaque = false;
        fadeToOpaqueFromWhite = false;
        fadeToBlack = true;
    }

    public void FadeToOpaque()
    {
        fadeToWhite = false;
        fadeToBlack = false;
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = true;
    }

    public void FadeToOpaqueFromWhite()
    {
        fadeToWhite = false;
        fadeToBlack = false;
        fadeToOpaqueFromWhite = true;
        fadeToOpaque = true;
    }

    public void FadeToWhite()
    {
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = false;
        // White reuses the black fade path, and FadingToBlack takes its white branch because
        // fadeToWhite is set.
        fadeToBlack = true;
        fadeToWhite = true;
    }

    public void CutAway()
    {
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = false;
        fadeToBlack = false;
        fadeToWhite = false;
        color.a = 0f;
    }

    public void CutToBlack()
    {
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = false;
        fadeToBlack = false;
        fadeToWhite = false;
        color.a = 1f;
    }

    /// <summary>
    /// Alpha rises by transitionSpeed per second, transitionSpeed_white for the white fade.
    /// Example: a speed of 0.5 takes 2 s from 0 to 1.
    /// </summary>
    void FadingToBlack()
    {
        if (fadeToWhite == false)
        {

            if (color.a < 1f)
            {
                color.r = 0;
                color.g = 0;
                color.b = 0;
                // Alpha is checked before the add, so the last step can leave it slightly above 1,
                // for example 0.98 + 0.05 = 1.03.
                color.a += Time.deltaTime * transitionSpeed;
            }
        }
        else
        {
            if (color.a < 1f)
            {
                color.r = 255;
                color.g = 255;
                color.b = 255;
                color.a += Time.deltaTime * transitionSpeed_white;
            }
        }
    }

    void FadingToOpaque()
    {
        if (fadeToOpaqueFromWhite == false)
        {
            if (color.a > 0f)
            {
                // Both branches lower alpha at transitionSpeed, not transitionSpeed_white. The
                // from-white branch also sets RGB to 255 each step, and alpha can end slightly
                // below 0.
                color.a += Time.deltaTime * transitionSpeed * -1f;
            }
        }
        else
        {
            if (color.a > 0f)
            {
                color.r = 255;
                color.g = 255;
                color.b = 255;
                color.a += Time.deltaTime * transitionSpeed * -1f;
            }
        }
    }
}
