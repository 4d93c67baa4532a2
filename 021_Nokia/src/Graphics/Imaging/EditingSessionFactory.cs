#region

using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage;

#endregion

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    ///     Provides static methods to create <see cref="IEditingSession" /> objects.
    /// </summary>
    public static class EditingSessionFactory
    {
        /// <summary>
        ///     Creates a new <see cref="IEditingSession" /> with input image format auto detection from a stream.
        /// </summary>
        /// <param name="imageStream">The stream to read the new image from.</param>
        /// <returns>A task representing the pending operation.</returns>
        public static async Task<EditingSession> CreateEditingSessionAsync(Stream imageStream)
        {
            // The whole image is copied into memory first, so the session never holds the caller's
            // stream; the caller keeps ownership and must dispose it.
            var ms = new MemoryStream();

            // Copying starts at the stream's current position, so a stream already read to its end
            // yields an empty buffer.
            await imageStream.CopyToAsync(ms);

            // The buffer wraps the memory stream's contents up to its length, so the session sees
            // exactly the bytes copied.
            return new EditingSession(ms.GetWindowsRuntimeBuffer());
        }

        /// <summary>
        ///     Creates a new <see cref="IEditingSession" /> with a specific input image format from a stream.
        /// </summary>
        /// <param name="imageStream">The stream to read the new image from.</param>
        /// <param name="imageFormat">The format of the input image.</param>
        /// <returns>A task representing the pending operation.</returns>
        public static async Task<EditingSession> CreateEditingSessionAsync(
            Stream imageStream, InputImageFormat imageFormat)
        {
            // Same copy as the detecting overload; only the declared format differs.
            var ms = new MemoryStream();

            await imageStream.CopyToAsync(ms);

            return new EditingSession(ms.GetWindowsRuntimeBuffer(), imageFormat);
        }

        /// <summary>
        ///     Creates a new <see cref="IEditingSession" /> with input image format auto detection from a file.
        /// </summary>
        /// <param name="file">The file to read the new image from.</param>
        /// <returns>A task representing the pending operation.</returns>
        public static async Task<EditingSession> CreateEditingSessionAsync(StorageFile file)
        {
            // The file stream is closed before the session is built, so the session never keeps
            // the file open.
            var ms = new MemoryStream();

            using (Stream stream = await file.OpenStreamForReadAsync())
            {
                // The whole file is read; large photos are held in memory at full size.
                await stream.CopyToAsync(ms);
            }

            return new EditingSession(ms.GetWindowsRuntimeBuffer());
        }

        /// <summary>
        ///     Creates a new <see cref="IEditingSession" /> with a specific input image format from a file.
        /// </summary>
        /// <param name="file">The file to read the new image from.</param>
        /// <param name="imageFormat">The format of the input image.</param>
        /// <returns>A task representing the pending operation.</returns>
        public static async Task<EditingSession> CreateEditingSessionAsync(StorageFile file,
            InputImageFormat imageFormat)
        {
            var ms = new MemoryStream();

            using (Stream stream = await file.OpenStreamForReadAsync())
            {
                await stream.CopyToAsync(ms);
            }

            // The given format is passed through unchecked, so a wrong format only surfaces when
            // the session decodes.
            return new EditingSession(ms.GetWindowsRuntimeBuffer(), imageFormat);
        }
    }
}
