namespace Nokia.OPE.OpeUI.Models
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the UI models: raises PropertyChanged for the bound properties.
    /// </summary>
    [DataContract]
    public abstract class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
