namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    /// <summary>
    /// Carries a .NET value where a Java object is expected (bundles, view tags, parcels in this
    /// process).
    /// </summary>
    public class JavaObjectWrapper<T> : Java.Lang.Object
    {
        public JavaObjectWrapper(T obj)
        {
            Value = obj;
        }

        public T Value { get; private set; }
    }
}
