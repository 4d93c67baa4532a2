// Stand-in for Cirrious.CrossCore.Core.IMvxMainThreadDispatcher (MvvmCross): runs an action on the UI thread.
using System;

namespace Cirrious.CrossCore.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action);
    }
}
