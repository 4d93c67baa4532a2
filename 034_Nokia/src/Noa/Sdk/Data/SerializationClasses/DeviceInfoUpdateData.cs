using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Wraps the body content of the devices call. Head content is handled by the NOA RestRequest class.</para>
    /// </summary>
    [DataContract(Name = "devicesUpdateRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class DeviceInfoUpdateData : DataClass
    {
        private DevicesInformationData _deviceInfo;
        /// <summary>
        /// <para> Holds the devices information</para>
        /// </summary>
        [DataMember(Name = "deviceInformation")]
        internal DevicesInformationData DeviceInfo
        {
            // The object is created lazily on first read, so the getter never returns null and the
            // serialized body always carries a deviceInformation element.
            get
            {
                if (_deviceInfo == null)
                {
                    _deviceInfo = new DevicesInformationData();
                }
                return _deviceInfo;
            }
            // Assignments are ignored, so the object built by the getter is the one that is always
            // sent.
            set { }
        } 
    }
}
