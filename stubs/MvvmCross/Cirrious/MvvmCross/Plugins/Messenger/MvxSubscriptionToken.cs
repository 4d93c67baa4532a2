// Stand-in for Cirrious.MvvmCross.Plugins.Messenger.MvxSubscriptionToken (MvvmCross): names one subscription and keeps
// its action alive; disposing it ends the subscription.
using System;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _disposeMe;
        private readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; private set; }

        public void Dispose()
        {
            _disposeMe();
        }
    }
}
