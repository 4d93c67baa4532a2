/*
 * Tracks running work as progress tokens and drives a shared busy indicator from them. Begin
 * registers a token and switches the indicator on; EndTask, called by a token on dispose or
 * expiry, removes it and switches the indicator off once none remain. The token list is locked,
 * while indicator updates are posted to the UI thread through the dispatcher.
 */
using Nokia.Music.Features.Platform;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    public sealed class ApplicationProgress : IApplicationProgress
    {
        private const int DefaultProgressTimeToLiveInSeconds = 20;

        /// <summary>
        /// Static, so every instance drives the same control; until it is set, tokens are still
        /// tracked but nothing is shown.
        /// </summary>
        private static IApplicationProgressControl _progressControl;
        private readonly IDispatcher _dispatcher;
        private readonly List<IProgressToken> _tasks;

        public ApplicationProgress(IDispatcher dispatcher)
        {
            _tasks = new List<IProgressToken>();
            if (dispatcher == null)
            {
                throw new InvalidOperationException("This class must be constructed on the UI thread");
            }

            _dispatcher = dispatcher;
        }

        public IApplicationProgressControl ApplicationProgressControl
        {
            set
            {
                _progressControl = value;
            }
        }

        public void EndTask(IProgressToken progressToken)
        {
            if (progressToken == null)
            {
                throw new ArgumentException("progressToken");
            }

            lock (_tasks)
            {
                // Tokens not in the list, such as one ended twice, are ignored. With two tokens
                // running, ending one leaves the indicator busy and ending the second turns it
                // off.
                if (_tasks.Contains(progressToken))
                {
                    _tasks.Remove(progressToken);
                    if (_progressControl != null)
                    {
                        SetIsBusy(_tasks.Count > 0);
                    }
                }
            }
        }

        public IProgressToken Begin([CallerMemberName] string callerMemberName = null)
        {
            // Passes the captured caller name on explicitly so the overload below does not record
            // Begin itself.
            return Begin(DefaultProgressTimeToLiveInSeconds, callerMemberName);
        }

        public IProgressToken Begin(int timeout, [CallerMemberName] string callerMemberName = null)
        {
            var progressToken = new ProgressToken(this, TimeSpan.FromSeconds(timeout), callerMemberName);
            lock (_tasks)
            {
                _tasks.Add(progressToken);
            }

            if (_progressControl != null)
            {
                SetIsBusy(true);
            }

            return progressToken;
        }

        private void SetIsBusy(bool isBusy)
        {
            _dispatcher.ToUi(() => _progressControl.IsBusy = isBusy);
        }
    }
}
