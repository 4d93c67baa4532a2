// Stand-in for Cirrious.MvvmCross.Plugins.Messenger.MvxMessage (MvvmCross): base of messenger messages.
using System;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            if (sender == null)
            {
                throw new ArgumentNullException("sender");
            }

            Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
