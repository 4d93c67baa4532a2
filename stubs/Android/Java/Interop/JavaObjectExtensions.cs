// Stand-in for Xamarin.Android's Java.Interop.JavaObjectExtensions (JavaCast: a checked cast here, no Java VM).
using Android.Runtime;

namespace Java.Interop
{
    public static class JavaObjectExtensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null) return null;
            var result = instance as TResult;
            if (result == null) throw new System.InvalidCastException(instance.GetType().FullName + " is not " + typeof(TResult).FullName);
            return result;
        }
    }
}
