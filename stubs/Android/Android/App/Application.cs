// Stand-in for android.app.Application. Application.Context is the app's application object.
using System;

namespace Android.App
{
    public class Application : Android.Content.ContextWrapper
    {
        private static Application _current;

        public Application()
        {
        }

        protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public static Android.Content.Context Context
        {
            get { return _current; }
        }

        internal void SetCurrent(Application application)
        {
            _current = application;
        }

        public override Android.Content.Context ApplicationContext
        {
            get { return this; }
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public virtual void OnLowMemory()
        {
        }

        public static void SynchronizationContextPost(Action action)
        {
            StandIn.Android.AndroidHost.RunOnUiThread(action);
        }
    }
}
