// Stand-in for Xamarin.Android's Android.Runtime.Extensions (JavaCast: a checked cast here, there is no Java VM).
namespace Android.Runtime
{
    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null) return null;
            var result = instance as TResult;
            if (result == null) throw new System.InvalidCastException(instance.GetType().FullName + " is not a " + typeof(TResult).FullName);
            return result;
        }
    }
}
