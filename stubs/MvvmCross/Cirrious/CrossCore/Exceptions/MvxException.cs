// Stand-in for Cirrious.CrossCore.Exceptions.MvxException (MvvmCross): an exception with a formatted message.
using System;
using System.Globalization;

namespace Cirrious.CrossCore.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException()
        {
        }

        public MvxException(string message, params object[] args)
            : base(Format(message, args))
        {
        }

        public MvxException(Exception innerException, string message, params object[] args)
            : base(Format(message, args), innerException)
        {
        }

        private static string Format(string message, object[] args)
        {
            return args == null || args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args);
        }
    }
}
