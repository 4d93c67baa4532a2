/*
 * Disposes whatever a caller's variable holds if it implements IDisposable, then resets that
 * variable to its default through the ref parameter; null or non-disposable values are only reset.
 */
using System;

namespace Nokia.Graphics.Imaging
{
    internal static class DisposableHelper
    {
        public static void DisposeAndSetToNull<T>(ref T obj)
        {
            var disposableObj = obj as IDisposable;
            if (disposableObj != null)
            {
                disposableObj.Dispose();
            }

            obj = default(T);
        }
    }
}
