using System.ComponentModel;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// Base of the charging plate models and view models: raises PropertyChanged by name.
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
