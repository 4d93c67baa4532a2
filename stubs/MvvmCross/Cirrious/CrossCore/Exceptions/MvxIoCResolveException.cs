// Stand-in for Cirrious.CrossCore.Exceptions.MvxIoCResolveException (MvvmCross): a service could not be resolved.
using System;

namespace Cirrious.CrossCore.Exceptions
{
    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string message, params object[] args)
            : base(message, args)
        {
        }

        public MvxIoCResolveException(Exception innerException, string message, params object[] args)
            : base(innerException, message, args)
        {
        }
    }
}
