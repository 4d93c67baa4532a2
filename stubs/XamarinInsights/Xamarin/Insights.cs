// Stand-in for Xamarin.Insights (Xamarin Insights reporting library). Nothing is sent anywhere: the calls are recorded
// in memory (the identified user and whether reporting was started), which is all the app reads back.
using System;

namespace Xamarin
{
    public static class Insights
    {
        /// <summary>Gets whether Initialize was called with a key.</summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>Gets the user id last passed to Identify.</summary>
        public static string IdentifiedUserId { get; private set; }

        public static void Initialize(string apiKey, object appContext)
        {
            if (string.IsNullOrEmpty(apiKey))
            {
                throw new ArgumentException("An API key is required", "apiKey");
            }

            IsInitialized = true;
        }

        public static void Identify(string uid, string key, string value)
        {
            IdentifiedUserId = uid;
        }
    }
}
