// Stand-in for Xamarin.Android's Android.Runtime.ResourceIdManager: calls the app's Resource.UpdateIdValues once, so
// library resource classes get the application's ids.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        private static bool _updated;

        public static void UpdateIdValues()
        {
            if (_updated) return;
            _updated = true;
            var resourceType = StandIn.Android.AndroidHost.ApplicationResourceType;
            var update = resourceType?.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static);
            if (update != null) update.Invoke(null, null);
        }
    }
}
