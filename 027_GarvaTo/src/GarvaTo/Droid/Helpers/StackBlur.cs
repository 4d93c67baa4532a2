/*
 * Blurs a bitmap in two passes of a sliding window 2*radius+1 pixels wide, every pixel in it
 * weighted equally. The first pass runs along each row, keeping running red, green and blue sums
 * that add the entering pixel and drop the leaving one, and stores the averages in three channel
 * arrays. The second pass does the same down each column of those arrays and writes opaque pixels
 * back into the pixel buffer. Out-of-range neighbours are clamped to the nearest edge pixel. The
 * result is built as a new Rgb565 bitmap after the original is recycled.
 */
using System;

using Android.Graphics;

namespace GarvaTo.Droid.Helpers
{
    /// <summary>
    /// A utility class for blurring and image using straight C#.
    /// </summary>
    internal class StackBlur
    {
        #region StackBlur public API methods

        /// <summary>
        /// Returns a blurred bitmap pased upon the pixels in the orignal bitmap.
        /// 
        /// NOTE: the original image passed into this method is recycled when this 
        /// function is called and the returned bitmap should be used instead.
        /// </summary>
        public static Bitmap GetBlurredBitmap(Bitmap original, int radius)
        {
            // The radius is checked before the bitmap is read or recycled, so a bad radius leaves
            // the original usable.
            if (radius < 1)
            {
                throw new ArgumentOutOfRangeException("radius", "Radius must be > =1.");
            }


            int w = original.Width;
            int h = original.Height;
            int wm = w - 1;
            int hm = h - 1;
            int wh = w * h;
            // Window length: radius 2 gives div 5, covering x-2 through x+2.
            int div = radius + radius + 1;

            int[] r = new int[wh];
            int[] g = new int[wh];
            int[] b = new int[wh];
            int rSum, gSum, bSum, p, yp, yi, yw;
            // Per-position edge indices reused by both passes, so they are sized for the longer
            // side; the column pass overwrites the row pass's values.
            int[] vMin = new int[System.Math.Max(w, h)];
            int[] vMax = new int[System.Math.Max(w, h)];

            // Division lookup for window sums. A sum is at most 255*div, below 256*div, so every
            // index is in range. Example: radius 2 gives 1280 entries, and dv[637] is 127.
            int[] dv = new int[256 * div];
            for (int i = 0; i < 256 * div; i++)
            {
                dv[i] = (i / div);
            }

            int[] incomingPixels = new int[w * h];
            original.GetPixels(incomingPixels, 0, w, 0, 0, w, h);

            // yw is the offset where the current row starts in the source; yi is the running
            // output index.
            yw = yi = 0;
            for (int y = 0; y < h; y++)
            {
                rSum = gSum = bSum = 0;
                // Seeds the window for x = 0 with clamped indices. For radius 2 that sums pixels
                // 0, 0, 0, 1, 2, repeating the left edge.
                for (int i = -radius; i <= radius; i++)
                {
                    p = incomingPixels[yi + System.Math.Min(wm, System.Math.Max(i, 0))];
                    rSum += (p & 0xff0000) >> 16;
                    gSum += (p & 0x00ff00) >> 8;
                    bSum += (p & 0x0000ff);
                }
                for (int x = 0; x < w; x++)
                {
                    r[yi] = dv[rSum];
                    g[yi] = dv[gSum];
                    b[yi] = dv[bSum];
                    if (y == 0)
                    {
                        vMin[x] = Math.Min(x + radius + 1, wm);
                        vMax[x] = Math.Max(x - radius, 0);
                    }

                    // Slides the window one step right by adding the pixel at x+radius+1 (clamped
                    // to the last column) and dropping the one at x-radius (clamped to 0).
                    // Example: after x = 0 it adds pixel 3 and drops pixel 0.
                    p = incomingPixels[yw + vMin[x]];
                    int p1 = incomingPixels[yw + vMax[x]];

                    // The difference of two masked values is an exact multiple of the channel's
                    // place value and may be negative; the arithmetic shift keeps the sign.
                    rSum += ((p & 0xff0000) - (p1 & 0xff0000)) >> 16;
                    gSum += ((p & 0x00ff00) - (p1 & 0x00ff00)) >> 8;
                    bSum += ((p & 0x0000ff) - (p1 & 0x0000ff));
                    yi++;
                }
                yw += w;
            }
            for (int x = 0; x < w; x++)
            {
                bSum = gSum = rSum = 0;
                // Starts one radius of rows above the column. The offset is clamped to the first
                // and last rows, so the top edge pixel repeats the same way as in the row pass.
                int yp1 = -radius * w;
                for (int i = -radius; i <= radius; i++)
                {
                    yi = Math.Min(hm * w, Math.Max(0, yp1)) + x;
                    rSum += r[yi];
                    gSum += g[yi];
                    bSum += b[yi];
                    yp1 += w;
                }
                yi = x;
                for (int y = 0; y < h; y++)
                {
                    // Input alpha is discarded and every output pixel is written fully opaque. The
                    // unchecked cast is needed because 0xff000000 is a uint above int.MaxValue.
                    incomingPixels[yi] = unchecked((int)(0xff000000 | (dv[rSum] << 16) | (dv[gSum] << 8) | dv[bSum]));
                    if (x == 0)
                    {
                        // In the column pass these arrays hold row offsets, already multiplied by
                        // w, of the entering and leaving rows.
                        vMin[y] = Math.Min(y + radius + 1, hm) * w;
                        vMax[y] = Math.Max(y - radius, 0) * w;
                    }

                    p = x + vMin[y];
                    yp = x + vMax[y];

                    rSum += r[p] - r[yp];
                    gSum += g[p] - g[yp];
                    bSum += b[p] - b[yp];

                    yi += w;
                }
            }
            // Rgb565 keeps only 5, 6 and 5 bits of red, green and blue, so the returned bitmap
            // stores less colour precision than the computed values.
            Bitmap.Config config = Bitmap.Config.Rgb565;
            original.Recycle(); // Recycling after use instead
            return Bitmap.CreateBitmap(incomingPixels, w, h, config);
        }
        #endregion
    }

}
