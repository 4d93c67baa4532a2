/*
 * Adapts a .NET Action to Java's IRunnable so a closure can be handed to a Java executor; Run just
 * invokes it.
 */
using System;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    public class WrapperRunnable : Object, IRunnable
    {
        private readonly Action _action;

        public WrapperRunnable(Action action)
        {
            _action = action;
        }

        public void Run()
        {
            _action.Invoke();
        }
    }
}
