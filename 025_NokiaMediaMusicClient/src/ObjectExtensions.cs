using System;

namespace Nokia.Media.MusicClient
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The selected property of the object, or the property type's default when the object is null.
        /// </summary>
        public static TProp NullOrProperty<TObj, TProp>(this TObj obj, Func<TObj, TProp> selector)
        {
            return obj == null ? default(TProp) : selector(obj);
        }

        /// <summary>
        /// True when the object is there and the condition holds for it.
        /// </summary>
        public static bool IsntNullAndMatches<T>(this T obj, Func<T, bool> condition) where T : class
        {
            return obj != null && condition(obj);
        }
    }
}
