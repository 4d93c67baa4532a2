// Stand-in for Windows.Storage.ApplicationDataContainerSettings (Windows Runtime): a settings
// container's values, saved to the settings file on every change.
using Windows.Foundation.Collections;

namespace Windows.Storage
{
    public sealed class ApplicationDataContainerSettings : ObservableMapBase
    {
        private readonly SettingsFile file;

        internal ApplicationDataContainerSettings(SettingsFile file)
        {
            this.file = file;
        }

        protected internal override object SyncRoot
        {
            get { return this.file; }
        }

        protected override object CheckValue(string key, object value)
        {
            return SettingsFile.Check(base.CheckValue(key, value), true);
        }

        protected override void OnChanged()
        {
            this.file.Save();
        }
    }
}
