/*
 * Adapts a .NET Action to a Java IRunnable so that Java executors can run it. Running becomes true
 * when Run begins and is never cleared, even after the action returns.
 */
using System;

namespace GarvaTo.Droid.Models.Offline
{
    public class WrapperRunnable : Java.Lang.Object, Java.Lang.IRunnable
    {
        public bool Running
        {
            get;
            private set;
        }
        
        private readonly Action _action;

        public WrapperRunnable(Action action)
        {
            _action = action;
        }

        public void Run()
        {
            Running = true;
            _action.Invoke();
        }
    }
}
