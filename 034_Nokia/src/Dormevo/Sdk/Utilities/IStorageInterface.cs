/*
 * Declares the COM interface, identified by GUID with an IUnknown base, through which
 * SharedStorage reaches the native storage object. Callers pass pointers to pinned byte buffers,
 * and sizes come back through out parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Nokia.Dormevo.Sdk.Utilities
{
    // Com interface

    #region IStorageInterface
    // Attributes for the interface declaration
    [ComImport]
    [Guid("47AEE8B7-9CB5-408f-89DE-9F77DDEE550A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    // IStorageInterface, interface declaration  
    internal interface IStorageInterface
    {
        void Write(string filename, IntPtr byteData, out int size);

        void Read(string filename, IntPtr byteData, out int size);

        void GetKey(IntPtr inData, int inLength, IntPtr outData, out int Length);
    }
    #endregion
}
