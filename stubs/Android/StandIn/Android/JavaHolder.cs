// Stand-in support: wraps a .NET object as a Java object (what Xamarin's JavaObjectExtensions.ToJavaObject gives).
namespace StandIn.Android
{
    public sealed class JavaHolder : Java.Lang.Object
    {
        public JavaHolder(object instance)
        {
            Instance = instance;
        }

        public object Instance { get; private set; }

        public override string ToString()
        {
            return Instance?.ToString();
        }
    }
}
