/*
 * Holds the display data for one identity provider as a bindable object: an icon, a name, an id,
 * and a start and end URL. Each property setter stores the new value first and then raises
 * PropertyChanged with that property's name. A bound view that reads the property in its handler
 * therefore already sees the update.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;
namespace Nokia.Dormevo.Sdk.ViewModel
{
    public class IdentityProviderInfo : INotifyPropertyChanged
    {
        private BitmapImage _idpIconData;
        private string _idpName;
        private string _idpId;
        private string _startUrl;
        private string _endUrl;


        /// <summary>
        /// Stays null until something subscribes, which is why every setter below checks for null
        /// before raising it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public BitmapImage Icon
        {
            get
            {
                return _idpIconData;
            }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one,
                // so listeners can get repeated notifications for the same data.
                _idpIconData = value;

                if (null != PropertyChanged)
                {
                    // The string has to match the property name exactly; if the property were
                    // renamed and the string left stale, bound views would not refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs("Icon"));
                }
            }
        }

        public string Name
        {
            get
            {
                return _idpName;
            }
            set
            {
                _idpName = value;

                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }
        }

        public string Id
        {
            get
            {
                return _idpId;
            }
            set
            {
                _idpId = value;

                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Id"));
                }
            }
        }

        public string StartUrl
        {
            get
            {
                return _startUrl;
            }
            set
            {
                _startUrl = value;

                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("StartUrl"));
                }
            }
        }


        public string EndUrl
        {
            get
            {
                return _endUrl;
            }
            set
            {
                _endUrl = value;

                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EndUrl"));
                }
            }
        }

    }
}
