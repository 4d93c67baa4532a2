/*
 * Builds a device identifier from the package-specific hardware token and caches it as Base64 in a
 * static field for the rest of the run. Both methods share that cache, so whichever runs first
 * fills it, and the hashed form is derived from the same value.
 */
using System;
using Windows.Devices.Geolocation;
using Windows.Foundation.Collections;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;
using Windows.System.Profile;

namespace Nokia.Noa.Sdk.Utilities
{
    class PlatformServices
    {
        /// <summary>
        /// A fresh random GUID each run, passed as the nonce when requesting the token.
        /// </summary>
        private static byte[] _nonce = Guid.NewGuid().ToByteArray();
        private static string _deviceUniqueId = string.Empty;

        internal static string GetUniqueDeviceIdentifier()
        {
            // create an ID - this is done only once in every run instance 

            if (string.IsNullOrEmpty(_deviceUniqueId))
            {
                HardwareToken _packageSpecificToken = HardwareIdentification.GetPackageSpecificToken(_nonce.AsBuffer());

                _deviceUniqueId = CryptographicBuffer.EncodeToBase64String(_packageSpecificToken.Id);
            }
            return _deviceUniqueId;

        }

        internal static string GetHashedUniqueDeviceIdentifier()
        {
            // create an ID - this is done only once in every run instance 

            if (string.IsNullOrEmpty(_deviceUniqueId))
            {
                HardwareToken _packageSpecificToken = HardwareIdentification.GetPackageSpecificToken(_nonce.AsBuffer());

                _deviceUniqueId = CryptographicBuffer.EncodeToBase64String(_packageSpecificToken.Id);
            }
            // Decodes the cached Base64 back to the raw token Id bytes, so the SHA1 hash covers
            // those bytes rather than their text form.
            return NoaUtility.GenerateHash(CryptographicBuffer.DecodeFromBase64String(_deviceUniqueId), "SHA1");
        }        
         
         
    }
}
