using System;
using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Holds the devices information data</para>
    /// </summary>
    [DataContract(Name = "deviceInformation", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class DevicesInformationData
    {
        /// <summary>
        /// International Mobile Equipment Identity.This property is unique for every handset, so the account service knows
        /// which handset the authentication request eminated from.
        /// </summary>
        [DataMember(Order = 0, EmitDefaultValue = false)]
        internal string mobilePhoneSerialNumber
        {
            get
            {
                // An IMEI that is null or empty becomes null, and with EmitDefaultValue false the
                // element is then left out of the XML.
                if (NoaEngine.Instance.DeviceData != null && !String.IsNullOrEmpty(NoaEngine.Instance.DeviceData.IMEI))
                    return NoaEngine.Instance.DeviceData.IMEI;
                else
                    return null;
            }
            set { }
        }

        /// <summary>
        /// <para>MCC, Mobile Country Code</para>
        /// </summary>
        [DataMember(Order = 1, EmitDefaultValue = false)]
        internal string mcc
        {
            get
            {
                if (NoaEngine.Instance.SimData != null && IsValid(NoaEngine.Instance.SimData.MCC))
                    return NoaEngine.Instance.SimData.MCC;
                else
                    return null;
            }
            set { }
        }

        /// <summary>
        /// <para>MNC, Mobile Network Code</para>
        /// </summary>
        [DataMember(Order = 2, EmitDefaultValue = false)]
        internal string mnc
        {
            get
            {
                // MNC is sent only when MCC is also valid, so the network code never appears
                // without its country code. MNC is passed as non-numeric, which only requires that
                // it is non-empty.
                if (NoaEngine.Instance.SimData != null && IsValid(NoaEngine.Instance.SimData.MNC, false) && IsValid(NoaEngine.Instance.SimData.MCC))
                    return NoaEngine.Instance.SimData.MNC;
                else
                    return null;
            }
            set { }
        }

        /// <summary>
        /// <para>hashedMSIN</para>
        /// </summary>
        [DataMember(Order = 3, EmitDefaultValue = false)]
        internal string hashedMSIN
        {
            get
            {
                // The raw hash bytes are Base64 encoded for the XML body. A null hash drops the
                // element.
                if (NoaEngine.Instance.SimData != null && NoaEngine.Instance.SimData.HashedMSIN!=null)
                    return Convert.ToBase64String(NoaEngine.Instance.SimData.HashedMSIN);
                else
                    return null;
            }
            set { }
        }

        /// <summary>
        /// <para>NetworkOperator or service provider MCC. International country number identifying the home operator with which the device is registered.</para>
        /// </summary>
        [DataMember(Order = 4, EmitDefaultValue = false)]
        internal string networkMCC
        {
            get
            {
                if (NoaEngine.Instance.SimData != null && IsValid(NoaEngine.Instance.SimData.NetworkMCC))
                    return NoaEngine.Instance.SimData.NetworkMCC;
                else
                    return null;
            }
            set { }
        }

        /// <summary>
        /// <para>NetworkOperator or service provider MNC. Unique network number of the network operator with which the device is registered.</para>
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        internal string networkMNC
        {
            get
            {
                // As with mnc, networkMNC is sent only when networkMCC is valid.
                if (NoaEngine.Instance.SimData != null && IsValid(NoaEngine.Instance.SimData.NetworkMNC, false) && IsValid(NoaEngine.Instance.SimData.NetworkMCC))
                    return NoaEngine.Instance.SimData.NetworkMNC;
                else
                    return null;
            }
            set { }
        }


        /// <summary>
        /// <para>Device specific identifier </para>
        /// </summary>
        [DataMember(Order = 7, EmitDefaultValue = false)]
        internal string deviceIdentifier
        {
            get
            {
                // An empty device id becomes null so that the element is omitted rather than sent
                // empty.
                if (string.IsNullOrEmpty(PhoneInformation.DeviceUniqueId))
                    return null;
                else
                    return PhoneInformation.DeviceUniqueId;
            }
            set { }
        }

        /// <summary>
        /// <para>Checks the validity of given Simdata parameter</para>
        /// </summary>
        private bool IsValid(string simParam,bool isNumber=true)
        {
            // For numeric parameters, a value that parses to zero counts as invalid. int.Parse
            // throws on non-numeric text or on values beyond Int32 range, so such input throws
            // instead of returning false.
            if (NoaEngine.Instance.SimData != null && !String.IsNullOrEmpty(simParam) && !((isNumber) && int.Parse(simParam) == 0 && isNumber))
                return true;
            else return false;

        }
    }
}
