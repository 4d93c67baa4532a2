// Stand-in for Cirrious.CrossCore.Core.MvxMainThreadDispatchingObject (MvvmCross): base for objects that hand work to
// the UI thread. The host registers its IMvxMainThreadDispatcher (or an IMvxViewDispatcher); where none is
// registered the action runs at once on the calling thread.
using System;
using Cirrious.MvvmCross.Views;

namespace Cirrious.CrossCore.Core
{
    public abstract class MvxMainThreadDispatchingObject
    {
        protected IMvxMainThreadDispatcher Dispatcher
        {
            get
            {
                IMvxMainThreadDispatcher dispatcher;
                if (Mvx.TryResolve(out dispatcher) && dispatcher != null)
                {
                    return dispatcher;
                }

                IMvxViewDispatcher viewDispatcher;
                return Mvx.TryResolve(out viewDispatcher) ? viewDispatcher : null;
            }
        }

        protected void InvokeOnMainThread(Action action)
        {
            IMvxMainThreadDispatcher dispatcher = Dispatcher;
            if (dispatcher == null)
            {
                action();
                return;
            }

            dispatcher.RequestMainThreadAction(action);
        }
    }
}
