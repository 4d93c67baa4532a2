/*
 * Carries a player ErrorState, an error code and a fatal flag to event handlers. Only the
 * constructor sets these values, because the setters are private.
 */
namespace GarvaTo.Features.Errors
{
    using System;
    using GarvaTo.Features.Player;

    public sealed class ErrorServiceEventArgs : EventArgs
    {
        public ErrorServiceEventArgs(ErrorState errorState, string errorCode, bool fatal)
        {
            this.ErrorState = errorState;
            this.Fatal = fatal;
            this.ErrorCode = errorCode;
        }

        public ErrorState ErrorState { get; private set; }

        public bool Fatal { get; private set; }

        public string ErrorCode { get; private set; }
    }
}
