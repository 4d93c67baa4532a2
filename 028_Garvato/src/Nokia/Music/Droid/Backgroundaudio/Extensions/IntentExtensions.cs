using Android.Content;
using Android.OS;
using Nokia.Music.Droid.Backgroundaudio.ClientSpecific;

namespace Nokia.Music.Droid.Backgroundaudio.Extensions
{
    public static class IntentExtensions
    {
        #region Constants

        /// <summary>
        /// This key is shared by the put and get methods, so both sides of the intent must use this
        /// same value.
        /// </summary>
        public const string FragmentKey = "fragment";

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets the fragment type name from the extra. This is only valid for messages being sent to the
        /// <see cref="BaseFragmentActivity" />.
        /// </summary>
        /// <param name="intent">The intent.</param>
        public static string GetExtraFragmentInfo(this Intent intent)
        {
            // A null intent returns null instead of throwing. A missing extra also gives null.
            return intent != null ? intent.GetStringExtra(FragmentKey) : null;
        }

        /// <summary>
        /// Puts the fragment type name in the extra. This allows a specific fragment type to be loaded in
        /// <see cref="BaseFragmentActivity" />, assuming the fragment is supported.
        /// </summary>
        /// <param name="intent">The intent.</param>
        /// <param name="fragmentTypeName">Name of the fragment type.</param>
        public static void PutExtraFragmentInfo(this Intent intent, string fragmentTypeName)
        {
            // There is no null guard here, unlike in GetExtraFragmentInfo. A null intent will
            // throw.
            intent.PutExtra(FragmentKey, fragmentTypeName);
        }

        #endregion
    }
}
