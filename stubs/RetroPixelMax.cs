// Stand-in for the third-party camera effect RetroPixelMax, which can't be had: written from its
// caller RetroPixelPalette. Each pixel of the image becomes the nearest colour of `colors`.
using UnityEngine;

namespace Assets.Scripts.Cam.Effects
{
    public class RetroPixelMax : MonoBehaviour
    {
        public Color[] colors = new Color[0];

        public void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            Graphics.Blit(src, dest);
            if (colors.Length == 0)
                return;
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    dest.SetPixel(x, y, Nearest(dest.GetPixel(x, y)));
        }

        Color Nearest(Color c)
        {
            Color best = colors[0];
            float bestDistance = float.MaxValue;
            foreach (Color p in colors)
            {
                float d = (p.r - c.r) * (p.r - c.r) + (p.g - c.g) * (p.g - c.g) + (p.b - c.b) * (p.b - c.b);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = p;
                }
            }
            return best;
        }
    }
}
