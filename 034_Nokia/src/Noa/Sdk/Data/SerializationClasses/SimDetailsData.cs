/*
 * Serializes the device's IMEI, the SIM's MCC and MNC, and a Base64 hashed MSIN. Each value is
 * read live from NoaEngine.Instance at serialization time and is not stored. Any missing value
 * throws ArgumentNullException, which stops serialization. The two subclasses send the same fields
 * under different root element names.
 */
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Interface;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class SimDetailsData : DataClass
    {
        // DataContractSerializer Function - order is important
        [DataMember(Order = 0)]
        internal string mobilePhoneSerialNumber
        {
            get
            {
                // Nothing is cached, so the value can change between two serializations of the
                // same object.
                if (string.IsNullOrEmpty(NoaEngine.Instance.DeviceData.IMEI))
                {
                    throw new ArgumentNullException();
                }
                return NoaEngine.Instance.DeviceData.IMEI;
            }
            // The no-op setter only satisfies DataContractSerializer; incoming values are dropped.
            set { }
        }

        [DataMember(Order = 1)]
        internal string mcc
        {
            get
            {
                if (string.IsNullOrEmpty(NoaEngine.Instance.SimData.MCC))
                {
                    throw new ArgumentNullException();
                }
                return NoaEngine.Instance.SimData.MCC;
            }
            set { }
        }

        [DataMember(Order = 2)]
        internal string mnc
        {
            get
            {
                if (string.IsNullOrEmpty(NoaEngine.Instance.SimData.MNC))
                {
                    throw new ArgumentNullException();
                }
                return NoaEngine.Instance.SimData.MNC;
            }
            set { }
        }

        [DataMember(Order = 3)]
        internal string hashedMSIN
        {
            get
            {
                // Only null is rejected here; an empty array passes and serializes as an empty
                // string.
                if (NoaEngine.Instance.SimData.HashedMSIN == null)
                {
                    throw new ArgumentNullException();
                }
                return Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN);
            }
            set { }
        }
    }

    /// <summary>
    /// Has the same members as SimDetailsData and is sent as autoDetectionRequest.
    /// </summary>
    [DataContract(Name = "autoDetectionRequest", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class AutoDetectRequestData : SimDetailsData
    {
    }

    [DataContract(Name = "consentQueryVariantRequest", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class ConsentQueryData : SimDetailsData
    {
    }


}
