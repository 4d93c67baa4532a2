/*
 * Implements IStorage with two back ends, chosen by device type on every call. On a real device a
 * registered native COM object stores raw bytes; on the emulator plain isolated-storage files are
 * used. Because bytes cross the COM boundary, text given to Write on a device must be Base64 and
 * Read returns Base64, whereas the emulator stores text unchanged. The COM object is created only
 * in the constructor on a device, and every use of it sits behind the same device check. Byte
 * buffers are pinned with GCHandle so native code sees a fixed address, and they are freed after
 * each call.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using Microsoft.Phone.InteropServices;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Info;
using GCHandle = Microsoft.Phone.InteropServices.GCHandle;
using Marshal = Microsoft.Phone.InteropServices.Marshal;

namespace Nokia.Dormevo.Sdk.Utilities
{
    internal class SharedStorage : IStorage
    {
        /// <summary>
        /// Class GUID and DLL name passed to ComBridge.RegisterComDll before the COM class is
        /// created.
        /// </summary>
        const string ComGuid = "E337E7C9-DBE9-4560-A77A-1E0E9043A51A";
        const string ComAssemblyName = "DormevoSdkStorage.dll";
        /// <summary>
        /// Null on the emulator; used only inside device checks.
        /// </summary>
        IStorageInterface objStorage;

        // Constructor
        internal SharedStorage()
        {
            if (Microsoft.Devices.Environment.DeviceType == Microsoft.Devices.DeviceType.Device)
            {   
                // Register the COM DLL and create the COM object
                ComBridge.RegisterComDll(ComAssemblyName, new Guid(ComGuid));
                CStorageClass storageClass = new CStorageClass();
                objStorage = (IStorageInterface)storageClass;
            }
        }

        #region IStorage Members
        void IStorage.Write(string filename, string text)
        {
            // if running on a device, use the common COM storage object. If using the emulator,
            // make use of isolated storage
            if (Microsoft.Devices.Environment.DeviceType != Microsoft.Devices.DeviceType.Device)
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (StreamWriter fileStream = new StreamWriter(store.OpenFile(filename, FileMode.Create, FileAccess.Write)))
                    {
                        fileStream.Write(text);
                    }
                }
            }
            else
            {
                IntPtr byteData;
                // Throws FormatException if the text is not valid Base64.
                byte[] data = Convert.FromBase64String(text);
                GCHandle hData = GCHandle.Alloc(data, GCHandleType.Pinned);
                byteData = hData.AddrOfPinnedObject();
                int size = data.Length;
                objStorage.Write(filename,byteData, out size);
                hData.Free();
            }
        }

        /// <summary>
        /// A missing or empty entry gives String.Empty on both back ends, never null.
        /// </summary>
        string IStorage.Read(string filename)
        {
            // if running on a device, use the common COM storage object. If using the emulator,
            // make use of isolated storage
            if (Microsoft.Devices.Environment.DeviceType != Microsoft.Devices.DeviceType.Device)
            {
                    using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        if (store.FileExists(filename))
                        {
                            using (StreamReader reader = new StreamReader(store.OpenFile(filename, FileMode.Open)))
                            {
                                return reader.ReadToEnd();
                            }
                        }

                        return String.Empty;
                    }
            }
            else
            {
                IntPtr byteData;
                // Fixed 4096-byte buffer for the native read. The value reported in size says how
                // many bytes to copy out and Base64-encode; for example, 3 bytes give a
                // 4-character string.
                byte[] data = new byte[4096];
                GCHandle hData = GCHandle.Alloc(data, GCHandleType.Pinned);
                byteData = hData.AddrOfPinnedObject();
                int size = 0;
                objStorage.Read(filename, byteData, out size);
                // A size of zero means nothing is stored, and the method returns an empty string.
                if (size > 0)
                {
                    byte[] retData = new byte[size];
                    Marshal.Copy(byteData, retData, 0, size);
                    hData.Free();
                    return Convert.ToBase64String(retData);
                }
                else
                {
                    hData.Free();
                    return String.Empty;
                }
            }
        }

        void IStorage.Delete(string filename)
        {
        }

        /// <summary>
        /// True only when Read returns a non-empty string, so an empty file counts as absent; on a
        /// device this performs a full read.
        /// </summary>
        bool IStorage.StoreExists(string filename)
        {
            return !String.IsNullOrEmpty(((IStorage)this).Read(filename));
        }
        #endregion   

        /// <summary>
        /// On a device, the device ID is Base64-encoded, turned into UTF-16 bytes and hashed with
        /// SHA-1 into 20 bytes. That hash goes to the native GetKey, which writes into a 20-byte
        /// buffer, and the first size bytes become the key. On the emulator the key stays null.
        /// </summary>
        void IStorage.GenerateEncryptionKey(out byte[] key)
        {
            key = null;  
            if (Microsoft.Devices.Environment.DeviceType != Microsoft.Devices.DeviceType.Device)
            {
                return;
            }
            IntPtr inData;
            IntPtr outData;

            byte[] deviceIdHash = null;

            string uniqueID = Convert.ToBase64String((byte[])DeviceExtendedProperties.GetValue("DeviceUniqueId"));
            byte[] data = System.Text.Encoding.Unicode.GetBytes(uniqueID);
            using (HashAlgorithm sha = new SHA1Managed())
            {
                deviceIdHash = sha.ComputeHash(data); 
            }          

            GCHandle hData = GCHandle.Alloc(deviceIdHash, GCHandleType.Pinned);
            inData = hData.AddrOfPinnedObject();
            int inLength = deviceIdHash.Length;

            byte[] dataOut = new byte[20];
            GCHandle hOUT = GCHandle.Alloc(dataOut, GCHandleType.Pinned);
            outData = hOUT.AddrOfPinnedObject();

            int size = 0;
            objStorage.GetKey(inData, inLength, outData, out size);
            key = new byte[size];
            Marshal.Copy(outData, key, 0, size);
            hData.Free();
            hOUT.Free();
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
        }

        #endregion
    }
}
