using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// Class representing data for retrieving username. 
    /// </summary>
    [DataContract(Name = "autoDetectionResponse",
                  Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class PreAccountData : INotifyPropertyChanged
    {
        private string _userName;

        #region properties

        /// <summary>
        /// User name, suggested by the service
        /// </summary>
        [DataMember(Name = "username", Order = 1, IsRequired = true)]
        internal string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                // Decoding here means the field always holds the decoded name; the serializer also
                // fills this setter, so the service's punycode reply is decoded on read.
                _userName = Punycode.ConvertPunycode(value, PunyCodeConverter.Decode);
                // Raised on every set, even when the name is unchanged.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UserName"));
                }
            }
        }

        #endregion

        #region PropertyChanged
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
