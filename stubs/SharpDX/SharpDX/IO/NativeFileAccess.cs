// Stand-in for SharpDX.IO.NativeFileAccess (SharpDX): how a WIC stream opens a file.
namespace SharpDX.IO
{
    public enum NativeFileAccess
    {
        Read,
    }
}
