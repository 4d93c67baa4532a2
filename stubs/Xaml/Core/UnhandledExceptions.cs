// Stand-in support: what both hosts do with an exception from the UI queue: offer it to Application.UnhandledException, and
// report it on standard error when nobody handles it.
using System;

namespace StandIn.Xaml.Core
{
    public static class UnhandledExceptions
    {
        /// <summary>Offers the exception to the application; true when nobody handled it (it was then reported).</summary>
        public static bool Report(IXamlApplication application, Exception exception)
        {
            bool handled = false;
            try
            {
                handled = application?.OfferUnhandledException(exception) ?? false;
            }
            catch (Exception inHandler)
            {
                Console.Error.WriteLine("[unhandled] exception in UnhandledException handler: " + inHandler);
            }
            if (handled) return false;
            Console.Error.WriteLine("[unhandled] " + exception);
            return true;
        }
    }
}
