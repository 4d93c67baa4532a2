using System.Runtime.InteropServices;

namespace Nokia.Dormevo.Sdk.Utilities
{
    /// <summary>
    /// The native shared store's COM class (DormevoSdkStorage.dll, registered by SharedStorage
    /// through ComBridge); it implements IStorageInterface in native code.
    /// </summary>
    [ComImport]
    [Guid("E337E7C9-DBE9-4560-A77A-1E0E9043A51A")]
    internal class CStorageClass
    {
    }
}
