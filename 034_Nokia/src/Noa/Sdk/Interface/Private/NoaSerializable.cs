/*
 * Turns objects to and from UTF-8 JSON with DataContractJsonSerializer, swallowing every error.
 * Serializer returns an empty string on failure. Deserializer falls back to the type's own
 * Deserialize method for Account and ProvisioningDataSettings, and returns null for any other
 * type.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Linq.Expressions;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Noa.Sdk.Interface.Private
{
    /// <summary>
    /// This class will be an internal base class for serializing and deserializing operations.
    /// </summary>
    [DataContract]
    internal class NoaSerializable
    {
        internal string Serializer<T>(T obj)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                // Uses the runtime type of obj rather than T, so members of a derived type are
                // written too. A null obj throws here and yields an empty string.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(obj.GetType());
                ser.WriteObject(ms, obj);

                return UTF8Encoding.UTF8.GetString(ms.ToArray(), 0, ms.ToArray().Length);
            }
            catch (System.Exception ex)
            {
                return string.Empty;
            }
        }

        internal T Deserializer<T>(string data) where T : class
        {
            try
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
                MemoryStream ms = new MemoryStream(UTF8Encoding.UTF8.GetBytes(data));
                // The as cast yields null if the deserialized object is not a T.
                return ser.ReadObject(ms) as T;
            }
            catch (System.Exception ex)
            {
                // Fallback for legacy versions, no data contract support
                if (typeof(T) == typeof(Account))
                {
                   return  new Account().Deserialize(data) as T;
                }
                else if (typeof(T) == typeof(ProvisioningDataSettings))
                {
                    return new ProvisioningDataSettings().Deserialize(data) as T;
                }
                else
                {
                    // Because T is constrained to class, this returns null.
                    return default(T);
                }
            }
        }
    }
}
