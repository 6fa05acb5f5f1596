/*
 * Builds a palette color array from a list of gradient stops and hands it to the inherited image
 * effect, and separately renders the camera image at a fixed low resolution. RetroPixelPalette
 * first blends each stop's end colors toward its neighbours, then samples every stop in order into
 * colors, then calls the base OnRenderImage. RetroSize passes the image through a point-filtered
 * temporary texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Cam.Effects
{
    [Serializable]
    public class PaletteGrading
    {
        public int size = 6;
        [Range(0, 0.5f)]
        public float blending = 0.25f;

        public Color c1 = Color.white;
        public Color c2 = Color.black;

        [HideInInspector]
        public Color c1B;
        [HideInInspector]
        public Color c2B;

    }

    public class RetroPixelPalette : RetroPixelMax
    {
        public List<PaletteGrading> gradings = new List<PaletteGrading>();

        public void BlendStops()
        {
            for (int i = 0; i < gradings.Count; i++)
            {
                PaletteGrading previous = i == 0 ? null : gradings[i - 1];
                PaletteGrading current = gradings[i];
                PaletteGrading next = i == gradings.Count - 1 ? null : gradings[i + 1];

                // The start color moves from the previous stop's c2 toward this stop's c1 by 1 -
                // blending, so with blending 0.25 it lands 75% of the way to c1. The first stop
                // has no previous stop and keeps c1 unchanged.
                if (previous != null)
                    current.c1B = Color.Lerp(previous.c2, current.c1, 1 - current.blending);
                else
                    current.c1B = current.c1;

                // The end color moves blending of the way toward the next stop's c1, for example
                // 25% at 0.25. The last stop keeps c2 unchanged.
                if (next != null)
                    current.c2B = Color.Lerp(current.c2, next.c1, current.blending);
                else
                    current.c2B = current.c2;
            }
        }

        public void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            BlendStops();

            int size = 0;
            foreach (PaletteGrading pg in gradings)
                size += pg.size;

            // The array length is the sum of every stop's size, and a stop of size 0 adds no
            // entries.
            colors = new Color[size];

            int ind = 0;
            foreach(PaletteGrading pg in gradings)
            for (int j = 0; j < pg.size; j++)
            {
                // t is j / size, so with size 6 the samples sit at 0, 1/6 … 5/6. c2B itself is
                // never written, and the next stop starts from its own c1B.
                colors[ind] = Color.Lerp(pg.c1B, pg.c2B, (float)j / pg.size);
                ind++;
            }


            base.OnRenderImage(src, dest);
        }
    }

    [RequireComponent(typeof(Camera))]
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Custom/Retro Size")]
    public class RetroSize : MonoBehaviour
    {
        [Header("Resolution")]
        public int horizontalResolution = 160;
        public int verticalResolution = 144;

        public void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            // Clamping keeps the temporary texture between 1 and 2048 texels a side, so zero or
            // negative Inspector values never reach GetTemporary.
            horizontalResolution = Mathf.Clamp(horizontalResolution, 1, 2048);
            verticalResolution = Mathf.Clamp(verticalResolution, 1, 2048);

            RenderTexture rt = RenderTexture.GetTemporary(horizontalResolution, verticalResolution);
            // Point filtering keeps each low-resolution texel a hard block when the second blit
            // scales it up to dest.
            rt.filterMode = FilterMode.Point;

            Graphics.Blit(src, rt);
            Graphics.Blit(rt, dest);

            RenderTexture.ReleaseTemporary(rt);
        }
    }

}
