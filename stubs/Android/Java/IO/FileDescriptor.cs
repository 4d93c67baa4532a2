// Stand-in for java.io.FileDescriptor.
namespace Java.IO
{
    public sealed class FileDescriptor : Java.Lang.Object
    {
    }
}
