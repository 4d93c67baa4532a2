// Stand-in for SharpDX.ComObject (SharpDX): the base of the wrapped native objects; disposing releases what the
// object holds (SkiaSharp pixels, fonts, files).
using System;

namespace SharpDX
{
    public abstract class ComObject : IDisposable
    {
        public void Dispose()
        {
            this.Release();
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases what this object holds; objects that hold nothing keep this.</summary>
        protected virtual void Release()
        {
        }
    }
}
