using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// PreAccount data holds the user name and reports its changes.
    /// </summary>
    internal class PreAccountData: INotifyPropertyChanged
    {
        #region PROPERTIES

        /// <summary>
        /// UserName or Username property which holds user name .
        /// </summary>
        internal string UserName
        {
            get
            {
                return m_Username;
            }

            set
            {
                // Stored before raising the event so handlers reading UserName see the new value.
                m_Username = value;
                // Raised on every set, even for an unchanged value; skipped with no subscribers.
                if (PropertyChanged != null)
                {
                    // Must match the property name, or listeners will not refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs("UserName"));
                }
            }
        }

        #endregion

        #region FIELDS
        private string m_Username;
        #endregion

        #region EVENTS

        /// <summary>
        /// Raised when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
  
        #endregion
    }
}
