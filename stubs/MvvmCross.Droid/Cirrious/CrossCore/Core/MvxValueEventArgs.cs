// Stand-in for Cirrious.CrossCore.Core.MvxValueEventArgs (MvvmCross).
using System;

namespace Cirrious.CrossCore.Core
{
    public class MvxValueEventArgs<T> : EventArgs
    {
        public MvxValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
