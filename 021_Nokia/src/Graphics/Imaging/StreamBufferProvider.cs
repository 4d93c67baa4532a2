/*
 * Copies a wrapped stream into memory and hands its bytes out as a WinRT buffer through an
 * asynchronous operation. The copy is made lazily by one shared task, which every GetAsync call
 * returns.
 */
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Nokia.Graphics.Imaging
{
    // Core helper for streams.
    internal class StreamBufferProvider : IBufferProvider, IDisposable
    {
        private Task<IBuffer> m_bufferTask;
        private Stream m_stream;
        private CancellationTokenSource m_cts;

        public StreamBufferProvider(Stream stream)
        {
            m_stream = stream;
            m_cts = new CancellationTokenSource();
        }

        /// <summary>
        /// Repeated calls wrap the same cached task, so the stream is read at most once.
        /// </summary>
        public IAsyncOperation<IBuffer> GetAsync()
        {
            // Only create the task once.
            LazyInitializer.EnsureInitialized(ref m_bufferTask, LoadStreamAsync);

            return AsyncInfo.Run((cancellationToken) =>
            {
                cancellationToken.Register(() => m_cts.Cancel());
                return m_bufferTask;
            });
        }

        private async Task<IBuffer> LoadStreamAsync()
        {
            using (var stream = new MemoryStream())
            {
                await m_stream.CopyToAsync(stream);  // Intentionally 'await' the call - we need the result below
                stream.SetLength(stream.Length);
                // ToArray returns all bytes written, whatever the current position, so the buffer
                // holds the whole copied stream.
                return stream.ToArray().AsBuffer();
            }
        }

        public void Dispose()
        {
            DisposableHelper.DisposeAndSetToNull(ref m_cts);
            // After disposal, GetAsync completes with a null buffer instead of reading the
            // released stream.
            m_bufferTask = Task.FromResult<IBuffer>(null);
            m_stream = null;
        }
    }
}
