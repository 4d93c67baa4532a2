using System;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Droid.Backgroundaudio.ClientSpecific;
using Nokia.Music.Features.Utilities;

namespace Nokia.Music.Droid.Backgroundaudio.Extensions
{
    public static class TypesExtensions
    {
        #region Public Methods and Operators

        /// <summary>
        /// Wraps the data object in a JavaObjectWrapper. This allows any C# object type to be passed
        /// through an intent even if it's not serializable.
        /// </summary>
        /// <typeparam name="T">Type of object to be stored.</typeparam>
        /// <param name="data">The data object to be stored.</param>
        /// <returns>The object wrapper for the data.</returns>
        public static JavaObjectWrapper<T> ToJavaObjectWrapper<T>(this T data)
        {
            // A null data value is still wrapped. FromJavaObjectWrapper returns it again as
            // default(T) for reference types.
            return new JavaObjectWrapper<T>(data);
        }

        /// <summary>
        /// Unwraps the data object from a JavaObjectWrapper.
        /// </summary>
        /// <typeparam name="T">Type of object stored.</typeparam>
        /// <param name="javaObjectWrapper">The java object wrapper</param>
        /// <returns>The object from the wrapper, or the default value when there is no wrapper.</returns>
        public static T FromJavaObjectWrapper<T>(this JavaObjectWrapper<T> javaObjectWrapper)
        {
            // A null wrapper gives default(T). The caller cannot tell this apart from a wrapped
            // default value.
            return javaObjectWrapper != null ? javaObjectWrapper.Value : default(T);
        }

        #endregion
    }
}
