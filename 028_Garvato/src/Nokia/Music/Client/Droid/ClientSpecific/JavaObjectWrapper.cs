/*
 * Wraps a managed value in a Java object so it can go where Android expects one.
 */
using Android.Runtime;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public class JavaObjectWrapper<T> : Java.Lang.Object
    {
        public T Value { get; private set; }

        public JavaObjectWrapper(T obj) 
        {            
            Value = obj;
        }
    }
}
