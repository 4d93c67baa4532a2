/*
 * Hashing, compression and version helpers shared by the analytics code, all static and stateless.
 * The two salted SHA-1 overloads append the current time bytes and a small random salt to the
 * input before hashing, so the same input gives a different Base64 digest on each call. Deflate
 * and Inflate are inverse zlib-format transforms over whole in-memory byte arrays. The version
 * helpers read the executing assembly's version, and the string form is prefixed with "Csharp ".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Windows;
using System.Reflection;

using Microsoft.Phone.Info;
using Microsoft.Phone.Net.NetworkInformation;

using Ionic.Zlib;

namespace Nokia.InAppAnalytics.Internal.Common
{
    static class Common
    {
        #region Public interface
      
        /// <summary>
        /// Hashes the UTF-8 bytes of source followed by the time bytes and then the salt; '/' in
        /// the Base64 result becomes '~', which the byte[] overload does not do.
        /// </summary>
        public static String ComputeSaltedSHA(String source)
        {          
            SHA1Managed sha1Managed = new SHA1Managed();

            byte[] currentTimeBytes = Nokia.InAppAnalytics.Internal.Utilities.TimeUtils.GetTimeSince1970Bytes(DateTime.Now);
            // The salt is an int in 2..63, so after the big-endian split below its first three
            // bytes are always zero; e.g. 37 gives {0, 0, 0, 37}.
            int iSalt = (new Random()).Next(2, 64);
            byte[] salt = new byte[4] { (byte)(iSalt >> 24), (byte)(iSalt >> 16), (byte)(iSalt >> 8), (byte)iSalt };
            
            byte[] sourceBytes = System.Text.Encoding.UTF8.GetBytes(source);
            // The layout is source, then time, then salt; each copy's offset is the sum of the
            // lengths already written.
            byte[] saltedSource = new byte[sourceBytes.Length + currentTimeBytes.Length + salt.Length];
            Array.Copy(sourceBytes, 0, saltedSource, 0, sourceBytes.Length);
            Array.Copy(currentTimeBytes, 0, saltedSource, sourceBytes.Length, currentTimeBytes.Length);
            Array.Copy(salt, 0, saltedSource, sourceBytes.Length + currentTimeBytes.Length, salt.Length);

            return (Convert.ToBase64String(sha1Managed.ComputeHash(saltedSource)).Replace("/", "~"));
        }

        /// <summary>
        /// Same salting and layout as the string overload but over raw bytes, and the Base64 digest
        /// is returned unchanged.
        /// </summary>
        public static String ComputeSaltedSHA(byte[] source)
        {
            SHA1Managed sha1Managed = new SHA1Managed();

            byte[] currentTimeBytes = Nokia.InAppAnalytics.Internal.Utilities.TimeUtils.GetTimeSince1970Bytes(DateTime.Now);
            int iSalt = (new Random()).Next(2, 64);
            byte[] salt = new byte[4] { (byte)(iSalt >> 24), (byte)(iSalt >> 16), (byte)(iSalt >> 8), (byte)iSalt };
            
            byte[] saltedSource = new byte[source.Length + currentTimeBytes.Length + salt.Length];
            Array.Copy(source, 0, saltedSource, 0, source.Length);
            Array.Copy(currentTimeBytes, 0, saltedSource, source.Length, currentTimeBytes.Length);
            Array.Copy(salt, 0, saltedSource, source.Length + currentTimeBytes.Length, salt.Length);

            return (Convert.ToBase64String(sha1Managed.ComputeHash(saltedSource))); 
        }

        public static byte[] Deflate(byte[] inputData)
        {   
            using (MemoryStream msOutput = new MemoryStream())
            {
                // The output is zlib-framed (header plus checksum), not raw deflate, so only a
                // zlib decoder such as Inflate can read it.
                using (ZlibStream cmpstream = new ZlibStream(msOutput, CompressionMode.Compress))
                {
                    cmpstream.Write(inputData, 0, inputData.Length);
                    cmpstream.Flush();
                    // Closing writes the final compressed block; reading msOutput before this
                    // would give a truncated stream.
                    cmpstream.Close();
                }

                // ToArray still works on a MemoryStream that was closed along with the zlib
                // stream.
                return msOutput.ToArray();
            }
        }

        public static byte[] Inflate(byte[] inputData)
        {
            using (MemoryStream msOutput = new MemoryStream())
            {
                using (MemoryStream msInput = new MemoryStream(inputData))
                {
                    using (ZlibStream cmpstream = new ZlibStream(msInput, CompressionMode.Decompress))
                    {                        
                        // Decompresses the whole input in one pass; malformed zlib data makes this
                        // throw to the caller.
                        cmpstream.CopyTo(msOutput);
                    }
                }
                
                return msOutput.ToArray();
            }
        }

        public static Version GetAssemblyVersion()
        {
            AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);            
            return assemblyName.Version;
        }

        public static String GetAssemblyVersionString()
        {
            return GetAssemblyVersionString(3);
        }
        #endregion
                
        #region Internal

        private static String GetAssemblyVersionString(int fieldCount)
        {
            Logging.LoggingManager.Info(Logging.LoggingManager.CapturePoint.Entry);
            String version      = String.Empty;
            AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);

            try
            {
                // ToString(fieldCount) throws if the version defines fewer components than
                // requested; that is logged and falls through to the placeholder below.
                version      = assemblyName.Version.ToString(fieldCount);
            }
            catch (Exception e)
            {
                Logging.LoggingManager.Exception(e);
            }

            if (String.IsNullOrEmpty(version))
            {
                version = "UNABLE_TO_RETRIEVE";
            }

            // The prefix is added in both the success and the failure case, giving e.g. "Csharp
            // UNABLE_TO_RETRIEVE".
            version = "Csharp " + version;

            Logging.LoggingManager.Info(Logging.LoggingManager.CapturePoint.Exit, "version: {0}", version);
            return version;
        }

        #endregion        
    }
}
