/*
 * Blurs a bitmap with two sliding-window passes, first along rows into separate red, green and
 * blue arrays, then along columns back into the pixel array. Each output channel is the unweighted
 * average of 2·radius+1 neighbours, with coordinates beyond the edges clamped to the border pixel.
 * The result is a new opaque RGB565 bitmap, and the original is recycled.
 */
using System;
using Android.Graphics;

namespace Nokia.Music.Client.Droid.Helpers
{
    class StackBlur
    {
        public static Bitmap GetBlurredBitmap(Bitmap original, int radius)
        {
            if (radius < 1)
            {
                throw new ArgumentOutOfRangeException("radius",
                    "Radius must be > =1.");
            }

            int w = original.Width;
            int h = original.Height;
            int wm = w - 1;
            int hm = h - 1;
            int wh = w*h;
            int div = radius + radius + 1;

            var r = new int[wh];
            var g = new int[wh];
            var b = new int[wh];
            int rsum, gsum, bsum, x, y, i, p, yi;
            var vmin = new int[Math.Max(w, h)];
            var vmax = new int[Math.Max(w, h)];

            // Lookup table that turns a channel sum into its average. Sums reach at most 255·div,
            // so 256·div entries cover them; with radius 2, div is 5 and a sum of 500 maps to 100.
            int[] dv = new int[256*div];
            for (i = 0; i < 256*div; i++)
            {
                dv[i] = (i/div);
            }

            int[] pixels = new int[wh];
            original.GetPixels(pixels, 0, w, 0, 0, w, h);

            int yw = yi = 0;

            for (y = 0; y < h; y++)
            {
                rsum = gsum = bsum = 0;
                for (i = -radius; i <= radius; i++)
                {
                    p = pixels[yi + System.Math.Min(wm, Math.Max(i, 0))];
                    // The masks pick the red, green and blue bytes; alpha is ignored.
                    rsum += (p & 16711680) >> 16;
                    gsum += (p & 65280) >> 8;
                    bsum += p & 255;
                }

                x = 0;
                for (x = 0; x < w; x++)
                {
                    r[yi] = dv[rsum];
                    g[yi] = dv[gsum];
                    b[yi] = dv[bsum];

                    if (y == 0)
                    {
                        // Cached on the first row: vmin[x] is the index entering the window as it
                        // slides right and vmax[x] the one leaving, both clamped to the row.
                        vmin[x] = System.Math.Min(x + radius + 1, wm);
                        vmax[x] = System.Math.Max(x - radius, 0);
                    }
                    int p1 = pixels[yw + vmin[x]];
                    int p2 = pixels[yw + vmax[x]];

                    // Each step adds the entering pixel and subtracts the leaving one, so a row
                    // costs O(w) whatever the radius.
                    rsum += ((p1 & 16711680) - (p2 & 16711680)) >> 16;
                    gsum += ((p1 & 65280) - (p2 & 65280)) >> 8;
                    bsum += (p1 & 255) - (p2 & 255);
                    yi++;
                }
                yw += w;
            }

            for (x = 0; x < w; x++)
            {
                int gsump = 0;
                int bsump = 0;
                int rsump = 0;
                int ym = -radius*w;

                for (i = -radius; i <= radius; i++)
                {
                    // ym steps through the rows from -radius to radius as multiples of w, clamped
                    // to the first and last row.
                    yi = System.Math.Min(hm*w, System.Math.Max(0, ym)) + x;

                    rsump += r[yi];
                    gsump += g[yi];
                    bsump += b[yi];

                    ym += w;
                }

                yi = x;

                y = 0;
                for (y = 0; y < h; y++)
                {
                    // Output alpha is forced to 255.
                    pixels[yi] = unchecked((int)0xff000000) | (dv[rsump] << 16) | (dv[gsump] << 8) | dv[bsump];

                    if (x == 0)
                    {
                        vmin[y] = System.Math.Min(y + radius + 1, hm)*w;
                        vmax[y] = System.Math.Max(y - radius, 0)*w;
                    }
                    int p1 = x + vmin[y];
                    int p2 = x + vmax[y];

                    rsump += r[p1] - r[p2];
                    gsump += g[p1] - g[p2];
                    bsump += b[p1] - b[p2];

                    yi += w;
                }
            }

            Bitmap.Config conf = Bitmap.Config.Rgb565;
            // The input bitmap is recycled, so callers must not use it after this call.
            original.Recycle();

            return Bitmap.CreateBitmap(pixels, w, h, conf);
        }
    }
}
