/*
 * Class-only attribute holding a Type, documented as the IWidgetUpdater to use; the type is stored
 * exactly as given, with no checks.
 */
using System;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    [AttributeUsage(AttributeTargets.Class)]
    public class WidgetUpdaterAttribute : Attribute
    {
        public Type UpdaterType { get; private set; }

        /// <param name="updaterType">The IWidgetUpdater type required</param>
        public WidgetUpdaterAttribute(Type updaterType)
        {
            UpdaterType = updaterType;
        }
    }
}
