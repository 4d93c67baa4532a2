// Stand-in for Xamarin.Android's Java.Lang.Object: a managed object with a peer handle (no Java VM here; the handle
// is an id in StandIn.Android.JavaPeers).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        private IntPtr _handle;

        public Object()
        {
            _handle = StandIn.Android.JavaPeers.Register(this);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero && StandIn.Android.JavaPeers.IsStandInHandle(handle))
            {
                _handle = handle;
                StandIn.Android.JavaPeers.Attach(handle, this);
            }
            else
            {
                _handle = handle;
            }
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }

        public bool IsDisposed { get; private set; }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual System.Type ThresholdType
        {
            get { return GetType(); }
        }

        public Class Class
        {
            get { return Class.FromType(GetType()); }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = value;
            if (value != IntPtr.Zero) StandIn.Android.JavaPeers.Attach(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return StandIn.Android.JavaPeers.Get(handle) as T;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return StandIn.Android.JavaPeers.Get(handle) as T;
        }


        public void Dispose()
        {
            if (IsDisposed) return;
            Dispose(true);
            IsDisposed = true;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(int value)
        {
            return new Integer(value);
        }

        public static implicit operator Object(bool value)
        {
            return new Boolean(value);
        }

        public static implicit operator Object(long value)
        {
            return new Long(value);
        }

        public static explicit operator string(Object value)
        {
            return value?.ToString();
        }

        public static explicit operator int(Object value)
        {
            return ((Integer)value).IntValue();
        }

        public static explicit operator bool(Object value)
        {
            return ((Boolean)value).BooleanValue();
        }

        public static explicit operator long(Object value)
        {
            return ((Long)value).LongValue();
        }
    }
}
