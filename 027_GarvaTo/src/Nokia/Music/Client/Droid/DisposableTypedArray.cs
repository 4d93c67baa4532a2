using System;
using Android.Content.Res;

namespace Nokia.Music.Client.Droid
{
    /// <summary>
    /// A styled attribute array that is recycled when disposed, for use in a using block.
    /// </summary>
    public sealed class DisposableTypedArray : IDisposable
    {
        private TypedArray _array;

        public DisposableTypedArray(TypedArray array)
        {
            _array = array;
        }

        public TypedArray Array
        {
            get { return _array; }
        }

        public void Dispose()
        {
            if (_array != null)
            {
                _array.Recycle();
                _array = null;
            }
        }
    }
}
