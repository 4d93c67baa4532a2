// Stand-in for Windows.Storage.ApplicationDataCompositeValue (Windows Runtime): a set of values kept
// together as one setting.
using Windows.Foundation.Collections;

namespace Windows.Storage
{
    public sealed class ApplicationDataCompositeValue : ObservableMapBase
    {
        protected override object CheckValue(string key, object value)
        {
            return SettingsFile.Check(base.CheckValue(key, value), false);
        }
    }
}
