#region

using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Nokia.InteropServices.WindowsRuntime;

#endregion

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    ///     Contains extension methods for <see cref="IEditingSession" />.
    /// </summary>
    public static class EditingSessionExtensions
    {
        /// <summary>
        ///     Renders the editing session to a <see cref="WriteableBitmap" />.
        /// </summary>
        /// <param name="editingSession">The <see cref="IEditingSession" /> instance.</param>
        /// <param name="writeableBitmap">The <see cref="WriteableBitmap" />.</param>
        /// <param name="outputOption">The <see cref="OutputOption" />.</param>
        /// <returns>A task representing the pending operation.</returns>
        public static async Task RenderToWriteableBitmapAsync(
            this IEditingSession editingSession, WriteableBitmap writeableBitmap,
            OutputOption outputOption = OutputOption.PreserveAspectRatio)
        {
            // The bitmap wraps the WriteableBitmap's pixel array, so rendering writes straight
            // into its pixels.
            Bitmap bitmap = writeableBitmap.AsBitmap();

            // The output size is the bitmap's own size; outputOption decides how the image fits
            // it.
            await editingSession.RenderToBitmapAsync(bitmap, outputOption);

            writeableBitmap.Invalidate();
        }

        /// <summary>
        ///     Renders the editing session to an <see cref="Image" /> control, sized to the control.
        /// </summary>
        /// <param name="editingSession">The <see cref="IEditingSession" /> instance.</param>
        /// <param name="image">The <see cref="Image" />.</param>
        /// <param name="outputOption">The <see cref="OutputOption" />.</param>
        /// <returns>A task representing the pending operation.</returns>
        public static async Task RenderToImageAsync(
            this IEditingSession editingSession, Image image,
            OutputOption outputOption = OutputOption.PreserveAspectRatio)
        {
            // Width and Height are NaN unless set explicitly, so this needs an Image with fixed
            // dimensions; fractions are truncated, e.g. 480.7 becomes 480.
            var writeableBitmap = new WriteableBitmap((int)image.Width, (int)image.Height);

            await editingSession.RenderToWriteableBitmapAsync(writeableBitmap, outputOption);

            // The source is assigned only after rendering completes, so the control never shows a
            // half-rendered bitmap.
            image.Source = writeableBitmap;
        }
    }
}
