// Stand-in for android.os.Parcel: an in-process sequence of values read back in the order written.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Parcel : Java.Lang.Object
    {
        private readonly List<object> _values = new List<object>();
        private int _position;

        private Parcel()
        {
        }

        public static Parcel Obtain()
        {
            return new Parcel();
        }

        public void Recycle()
        {
            _values.Clear();
            _position = 0;
        }

        public int DataPosition()
        {
            return _position;
        }

        public void SetDataPosition(int position)
        {
            _position = position;
        }

        internal void WriteValue(object value)
        {
            _values.Add(value);
        }

        private object ReadValue()
        {
            if (_position >= _values.Count) return null;
            return _values[_position++];
        }

        public void WriteInterfaceToken(string descriptor) { WriteValue(new InterfaceToken(descriptor)); }

        public void EnforceInterface(string descriptor)
        {
            var token = ReadValue() as InterfaceToken;
            if (token == null || token.Descriptor != descriptor) throw new Java.Lang.SecurityException("Binder invocation to an incorrect interface");
        }

        public void WriteNoException() { WriteValue(null); }

        public void ReadException()
        {
            var value = ReadValue();
            if (value is System.Exception ex) throw ex;
        }

        public void WriteException(System.Exception ex) { WriteValue(ex); }
        public void WriteString(string value) { WriteValue(value); }
        public void WriteInt(int value) { WriteValue(value); }
        public void WriteLong(long value) { WriteValue(value); }
        public void WriteFloat(float value) { WriteValue(value); }
        public void WriteDouble(double value) { WriteValue(value); }
        public void WriteByte(sbyte value) { WriteValue(value); }
        public void WriteStrongBinder(IBinder value) { WriteValue(value); }
        public void WriteBundle(Bundle value) { WriteValue(value); }
        public void WriteStringArray(string[] value) { WriteValue(value); }
        public void WriteParcelable(IParcelable value, ParcelableWriteFlags flags) { WriteValue(value); }

        public string ReadString() { return ReadValue() as string; }
        public int ReadInt() { var v = ReadValue(); return v is int i ? i : 0; }
        public long ReadLong() { var v = ReadValue(); return v is long l ? l : v is int i ? i : 0; }
        public float ReadFloat() { var v = ReadValue(); return v is float f ? f : 0; }
        public double ReadDouble() { var v = ReadValue(); return v is double d ? d : 0; }
        public sbyte ReadByte() { var v = ReadValue(); return v is sbyte b ? b : (sbyte)0; }
        public IBinder ReadStrongBinder() { return ReadValue() as IBinder; }
        public Bundle ReadBundle() { return ReadValue() as Bundle; }
        public string[] CreateStringArray() { return ReadValue() as string[]; }
        public Java.Lang.Object ReadParcelable(Java.Lang.ClassLoader loader) { return ReadValue() as Java.Lang.Object; }

        private sealed class InterfaceToken
        {
            public InterfaceToken(string descriptor)
            {
                Descriptor = descriptor;
            }

            public string Descriptor { get; private set; }
        }
    }
}
