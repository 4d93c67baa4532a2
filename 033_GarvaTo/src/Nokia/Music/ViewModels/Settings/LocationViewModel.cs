namespace Nokia.Music.ViewModels.Settings
{
    using Nokia.Music.Features.UserHistory.Schema;

    /// <summary>
    /// The location setting: whether the app may use the device location. It is the same stored
    /// choice the terms screen records ("UseMyLocationKey").
    /// </summary>
    public class LocationViewModel : BaseViewModel
    {
        private const string UseMyLocationKey = "UseMyLocationKey";

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.Settingslocation; }
        }

        public bool UseMyLocation
        {
            get
            {
                return this.ApplicationSettings.Value<bool>(UseMyLocationKey);
            }

            set
            {
                this.ApplicationSettings.PutValue(UseMyLocationKey, value);
                this.RaisePropertyChanged("UseMyLocation");
            }
        }
    }
}
