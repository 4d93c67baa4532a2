// Stand-in for Xamarin.Android's Android.Runtime.JValue (one JNI argument).
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] private readonly long _j;
        [FieldOffset(0)] private readonly double _d;
        [FieldOffset(0)] private readonly IntPtr _l;

        public JValue(IntPtr value) : this() { _l = value; }
        public JValue(IJavaObject value) : this() { _l = value == null ? IntPtr.Zero : value.Handle; }
        public JValue(bool value) : this() { _j = value ? 1 : 0; }
        public JValue(int value) : this() { _j = value; }
        public JValue(long value) : this() { _j = value; }
        public JValue(float value) : this() { _d = value; }
        public JValue(double value) : this() { _d = value; }

        public IntPtr L { get { return _l; } }
        public long J { get { return _j; } }
        public int I { get { return (int)_j; } }
        public bool Z { get { return _j != 0; } }
        public double D { get { return _d; } }
    }
}
