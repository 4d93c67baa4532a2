/*
 * Wraps any value in a JavaObjectWrapper and unwraps it again; unwrapping a null wrapper returns
 * default(T), so null for reference types and zero for numbers.
 */
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;

namespace GarvaTo.Droid.BackgroundAudio.Extensions
{
    public static class TypesExtensions
    {
        public static JavaObjectWrapper<T> ToJavaObjectWrapper<T>(this T data)
        {
            return new JavaObjectWrapper<T>(data);
        }

        public static T FromJavaObjectWrapper<T>(this JavaObjectWrapper<T> javaObjectWrapper)
        {
            if (javaObjectWrapper != null)
            {
                return javaObjectWrapper.Value;
            }
            return default(T);
        }
    }
}
