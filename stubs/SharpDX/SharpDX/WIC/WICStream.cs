// Stand-in for SharpDX.WIC.WICStream (SharpDX.Direct2D1): a stream decoders read from and encoders write to, over
// a .NET stream (left open when this is disposed) or a file. A file name is a Windows path; a relative one is read
// from the program's folder, as a Windows Store app's working folder is its package folder.
using System;
using System.IO;
using SharpDX.IO;

namespace SharpDX.WIC
{
    public class WICStream : ComObject
    {
        private readonly bool ownsStream;

        public WICStream(ImagingFactory factory, Stream stream)
        {
            this.Stream = stream;
        }

        public WICStream(ImagingFactory factory, string fileName, NativeFileAccess fileAccess)
        {
            string path = fileName.Replace('\\', Path.DirectorySeparatorChar);
            this.Stream = new FileStream(Path.Combine(AppContext.BaseDirectory, path), FileMode.Open, FileAccess.Read, FileShare.Read);
            this.ownsStream = true;
        }

        internal Stream Stream { get; private set; }

        protected override void Release()
        {
            if (this.ownsStream)
            {
                this.Stream.Dispose();
            }
        }
    }
}
