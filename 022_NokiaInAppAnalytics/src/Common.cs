/*
 * Collects helper routines used across the analytics library: salted SHA-1 identifiers, zlib
 * compression and decompression through Ionic.Zlib, binary serialization of JSONAnalytics via the
 * factory's binary serializer, device id lookup, string truncation, MCC/MNC composition and
 * assembly version reporting. Each method builds its own hasher, streams or serializer, so no
 * state is shared between calls. LogMessage has an empty body, so every logging call made here
 * produces no output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using Microsoft.Phone.Info;
using Ionic.Zlib;
using Nokia.InAppAnalytics.Internal.Serialization;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// ComputeSaltedSHA and other utility methods, somehow better fit right here.
    /// </summary>
    internal static class Common
    {
        #region methods

        /// <summary>
        /// The hash covers the UTF-8 text of source plus the current timestamp, then four salt
        /// bytes, so two calls with the same source almost always give different results and the
        /// value cannot be recomputed later to check an input.
        /// </summary>
        public static string ComputeSaltedSHA(string source)
        {
            System.Security.Cryptography.SHA1Managed sha1Managed = new System.Security.Cryptography.SHA1Managed();

            // Milliseconds since 1970 as a double, formatted with the current culture, so the text
            // can contain a fractional part and a culture-specific decimal separator.
            string timeStamp = (DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString();
            byte[] tbHash = Encoding.UTF8.GetBytes(source + timeStamp);

            // Next(2, 64) returns 2 through 63; the upper bound is exclusive.
            int segments = new System.Random().Next(2, 64);
            byte[] bSalt = new byte[4];
            // The salt is written big-endian; for segments 37 the bytes are 0, 0, 0, 37, and
            // because the value is below 64 the first three bytes are always zero.
            bSalt[0] = (byte)(segments >> 24);
            bSalt[1] = (byte)(segments >> 16);
            bSalt[2] = (byte)(segments >> 8);
            bSalt[3] = (byte)(segments);

            byte[] hashBytes = new byte[tbHash.Length + bSalt.Length];
            Array.Copy(tbHash, 0, hashBytes, 0, tbHash.Length);
            Array.Copy(bSalt, 0, hashBytes, tbHash.Length, bSalt.Length);

            // SHA-1 yields 20 bytes, which Base64 encodes as 28 characters ending in one '=';
            // every '/' is then replaced with '~'.
            return Convert.ToBase64String(sha1Managed.ComputeHash(hashBytes)).Replace("/", "~");
        }

        /// <summary>
        /// Same scheme as the string overload, except source is taken as raw bytes instead of UTF-8
        /// text; a null source throws when its Length is read.
        /// </summary>
        public static string ComputeSaltedSHA(byte[] source)
        {
            System.Security.Cryptography.SHA1Managed sha1Managed = new System.Security.Cryptography.SHA1Managed();

            string timeStamp = (DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString();
            byte[] tbHash = Encoding.UTF8.GetBytes(timeStamp);

            int segments = new System.Random().Next(2, 64);
            byte[] bSalt = new byte[4];
            bSalt[0] = (byte)(segments >> 24);
            bSalt[1] = (byte)(segments >> 16);
            bSalt[2] = (byte)(segments >> 8);
            bSalt[3] = (byte)(segments);

            // Buffer layout is source bytes, then timestamp text bytes, then the four salt bytes.
            byte[] hashBytes = new byte[source.Length + tbHash.Length + bSalt.Length];
            Array.Copy(source, 0, hashBytes, 0, source.Length);
            Array.Copy(tbHash, 0, hashBytes, source.Length, tbHash.Length);
            Array.Copy(bSalt, 0, hashBytes, source.Length + tbHash.Length, bSalt.Length);

            return Convert.ToBase64String(sha1Managed.ComputeHash(hashBytes)).Replace("/", "~");
        }

        /// <summary>
        /// Compress <paramref name="inputData"/>
        /// </summary>
        /// <param name="inputData">Original data</param>
        /// <returns>Compressed data</returns>
        public static byte[] Deflate(byte[] inputData)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // Closing the ZlibStream writes the final compressed block and the trailing
                // checksum; reading output before that point would give incomplete data.
                using (ZlibStream compressionStream = new ZlibStream(output, CompressionMode.Compress))
                {
                    compressionStream.Write(inputData, 0, inputData.Length);
                    compressionStream.Flush();
                    compressionStream.Close();
                }
                // ToArray still works after the ZlibStream has closed the underlying MemoryStream,
                // because MemoryStream allows ToArray after it is closed.
                return output.ToArray();
            }
        }

        /// <summary>
        /// Decompress <paramref name="inputData"/>
        /// </summary>
        /// <param name="inputData">Original data</param>
        /// <returns>Decompressed data</returns>
        public static byte[] Inflate(byte[] inputData)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (MemoryStream input = new MemoryStream(inputData))
                {
                    using (ZlibStream decompressionStream = new ZlibStream(input, CompressionMode.Decompress))
                    {
                        // Reads until the end of the zlib data, reversing Deflate; corrupt or
                        // non-zlib input makes the read throw.
                        decompressionStream.CopyTo(output);
                    }
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Serializes the <paramref name="jsonData"/> raw, without the signature
        /// </summary>
        /// <param name="jsonData">Original data</param>
        /// <returns>Serialized raw data</returns>
        public static byte[] SerializeAnalyticsJSON(JSONAnalytics jsonData)
        {
            // Each access to the factory property creates a new binary serializer instance.
            return NACSerializerFactory.BinarySerializer.SerializeRaw(jsonData);
        }

        /// <summary>
        /// Deserialized the array of bytes <paramref name="jsonData"/> raw, without the signature
        /// </summary>
        /// <param name="jsonData">Serialized raw data</param>
        /// <returns>Original data</returns>
        public static JSONAnalytics DeserializeAnalyticsJSON(byte[] jsonData)
        {
            // The 'as' cast yields null instead of throwing when the decoded object is not a
            // JSONAnalytics.
            return NACSerializerFactory.BinarySerializer.Deserialize(jsonData, typeof(JSONAnalytics)) as JSONAnalytics;
        }
        
        /// <summary>
        /// Gets the device-unique id as a base64 string
        /// </summary>
        public static string GetDeviceUniqueId()
        {
            string deviceUniqueId = string.Empty;

            try
            {
                object deviceUidObj;
                // If the property is missing or null, the empty string set above is returned.
                if (DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out deviceUidObj) && deviceUidObj != null)
                {
                    // If the value is not a byte array, the cast gives null and
                    // Convert.ToBase64String throws; the catch below logs it and the empty string
                    // is returned.
                    deviceUniqueId = Convert.ToBase64String(deviceUidObj as byte[]);
                }
            }
            catch (Exception ex)
            {
                string message = string.Format("{0} > There was an exception > message: '{1}', stack trace: '{2}'", MethodBase.GetCurrentMethod().Name, ex.Message, ex.StackTrace);
                LogMessage(message, true);
            }

            return deviceUniqueId;
        }

        /// <summary>
        /// Removes the extra characters from 'parameter' if they are longer than 'parameterLength'.
        /// </summary>
        /// <param name="parameter">Parameter to check & make sure its length is <= 'parameterLength'.</param>
        /// <param name="parameterLength">The required length of the parameter.</param>
        public static void PrepareParameter(ref string parameter, int parameterLength)
        {
            // Null or empty strings are left untouched; for example "abcdef" with length 4 becomes
            // "abcd". A negative length with a non-empty string makes Substring throw.
            if (!string.IsNullOrEmpty(parameter) && parameter.Length > parameterLength)
            {
                parameter = parameter.Substring(0, parameterLength);
            }
        }

        /// <summary>
        /// Gets the MCC and MNC concatenated.
        /// </summary>
        /// <param name="mcc">Mobile Country Code.</param>
        /// <param name="mnc">Mobile Network Code.</param>
        public static string GetMCCandMNCComposed(string mcc, string mnc)
        {
            LogMessage(MethodInfo.GetCurrentMethod().Name + " +");

            // Both missing gives an empty string; when only one is missing, the other is returned
            // as is.
            if (string.IsNullOrEmpty(mcc) && string.IsNullOrEmpty(mnc))
            {
                LogMessage(MethodInfo.GetCurrentMethod().Name + " - both MCC and MNC are empty, returning an empty string.");
                return string.Empty;
            }

            if (string.IsNullOrEmpty(mcc))
            {
                LogMessage(MethodInfo.GetCurrentMethod().Name + " - MCC is empty, returning only MNC.");
                return mnc;
            }

            if (string.IsNullOrEmpty(mnc))
            {
                LogMessage(MethodInfo.GetCurrentMethod().Name + " - MNC is empty, returning only MCC.");
                return mcc;
            }

            LogMessage(MethodInfo.GetCurrentMethod().Name + " - returning MCC and MNC concatenated.");

            // Joining with an empty separator is plain concatenation, so "244" and "05" give
            // "24405".
            return string.Join(string.Empty, mcc, mnc);
        }

        /// <summary>
        /// Tries to get the full assembly version.
        /// </summary>
        /// <returns>Version</returns>
        public static Version GetAssemblyVersion()
        {
            // The version is parsed from the assembly's full display name; unlike
            // GetAssemblyVersionString, nothing here catches exceptions.
            var asmName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
            
            return asmName.Version;
        }

        /// <summary>
        /// Tries to get the assebmly version of the executing assembly.
        /// </summary>
        /// <returns>"Csharp Major.Minor.Release" if succeeded "UNABLE_TO_RETRIEVE" otherwise</returns>
        public static string GetAssemblyVersionString()
        {
            return GetAssemblyVersionString(3);
        }

        private static string GetAssemblyVersionString(int fieldCount)
        {
            var asmName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
            string versionString = string.Empty;
            
            try
            {
                // Version.ToString throws when fieldCount is larger than the number of components
                // the version defines; the catch turns that into "UNABLE_TO_RETRIEVE".
                versionString = asmName.Version.ToString(fieldCount);
            }
            catch (Exception ex)
            {
                Common.LogMessage(MethodInfo.GetCurrentMethod().Name + string.Format(" > There was an exception > message: '{0}', stack trace: '{1}'", ex.Message, ex.StackTrace), true);
                return "UNABLE_TO_RETRIEVE";
            }

            // Covers an empty result that does not throw, so callers always get either the
            // prefixed version or the fixed marker string.
            if (string.IsNullOrEmpty(versionString))
            {
                return "UNABLE_TO_RETRIEVE";
            }

            return "Csharp " + versionString;
        }

        /// <summary>
        /// Writes text to the standard output.
        /// </summary>
        public static void LogMessage(string message, bool isVital = false)
        {
        }

        #endregion
    }
}
