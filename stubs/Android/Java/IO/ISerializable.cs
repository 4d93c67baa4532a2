// Stand-in for java.io.Serializable as bound by Xamarin.Android.
using Android.Runtime;

namespace Java.IO
{
    public interface ISerializable : IJavaObject
    {
    }
}
