/*
 * Event data for a PIN entry outcome: the device, the entered PIN string and a QueryResultType of
 * Cancelled, Accepted or TryAgain. The constructor fixes all three values, because their setters
 * are private.
 */
using System;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public class PinEntryControlChangedEventArgs : EventArgs
    {
        public PinEntryControlChangedEventArgs(IDevice device, string pinCodeValue, QueryResultType result)
        {
            Device = device;
            PinCodeValue = pinCodeValue;
            Result = result;
        }

        public IDevice Device { get; private set; }

        public string PinCodeValue { get; private set; }

        public QueryResultType Result { get; private set; }

        public enum QueryResultType
        {
            Cancelled,
            Accepted,
            TryAgain
        }

    }

}
