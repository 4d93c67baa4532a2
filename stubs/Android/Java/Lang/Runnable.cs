// Stand-in for Xamarin.Android's Java.Lang.Runnable (an IRunnable over a delegate).
using System;

namespace Java.Lang
{
    public sealed class Runnable : Object, IRunnable
    {
        private readonly Action _action;

        public Runnable(Action action)
        {
            _action = action;
        }

        public void Run()
        {
            _action?.Invoke();
        }
    }
}
