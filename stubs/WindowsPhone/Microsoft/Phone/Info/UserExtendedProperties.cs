// Stand-in for Microsoft.Phone.Info.UserExtendedProperties (Windows Phone): properties of the phone's user account.
// This machine has no phone account; a value is given by the environment variable PHONE_USER_<NAME> (e.g.
// PHONE_USER_ANID2), else the property is absent.
using System;

namespace Microsoft.Phone.Info
{
    public static class UserExtendedProperties
    {
        public static bool TryGetValue(string propertyName, out object propertyValue)
        {
            propertyValue = Environment.GetEnvironmentVariable("PHONE_USER_" + propertyName.ToUpperInvariant());
            return propertyValue != null;
        }

        public static object GetValue(string propertyName)
        {
            object value;
            return TryGetValue(propertyName, out value) ? value : null;
        }
    }
}
