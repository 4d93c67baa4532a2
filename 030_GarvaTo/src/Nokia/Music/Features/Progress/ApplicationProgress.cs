/*
 * Tracks open pieces of work so one shared progress control shows busy while any are open. Begin
 * creates a token, adds it to a locked list and sets busy. A token ends either when disposed or
 * when its time-to-live runs out on a background task; either way EndTask removes it and
 * recomputes busy from what remains. The control field is static, so every instance drives the
 * same control, and busy changes are marshalled to the UI thread through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Progress
{
    public sealed class ApplicationProgress : IApplicationProgress
    {
        /// <summary>
        /// Used by Begin without a timeout, so a token that is never disposed stops counting as
        /// busy after 20 seconds.
        /// </summary>
        private const int DefaultProgressTimeToLiveInSeconds = 20;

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
        
        internal void EndTask(IProgressToken progressToken)
        {
            if (progressToken == null)
            {
                throw new ArgumentException("progressToken");
            }
            lock (_tasks)
            {
                // A token not in the list is ignored, so a second end for the same token changes
                // nothing.
                if (_tasks.Contains(progressToken))
                {
                    _tasks.Remove(progressToken);
                    if (null != _progressControl)
                    {
                        // Read under the same lock as the removal: with two tokens open, ending
                        // one leaves a count of 1 and busy stays true.
                        this.SetIsBusy(_tasks.Count > 0);
                    }
                }
            }
        }

        public IProgressToken Begin([CallerMemberName] string callerMemberName = null)
        {
            return this.Begin(DefaultProgressTimeToLiveInSeconds, callerMemberName);
        }

        public IProgressToken Begin(int timeout, [CallerMemberName] string callerMemberName = null)
        {
            var progressToken = new ProgressToken(_dispatcher, this, TimeSpan.FromSeconds(timeout), callerMemberName);
            lock (_tasks)
            {
                this._tasks.Add(progressToken);
            }
            // Without a control the token is still tracked, but nothing is shown.
            if (null != _progressControl)
            {
                this.SetIsBusy(true);
            }
            return progressToken;
        }

        private void SetIsBusy(bool isBusy)
        {
            _dispatcher.ToUi(() => _progressControl.IsBusy = isBusy);
        }
    }

    internal sealed class ProgressToken : IProgressToken
    {
        private readonly ApplicationProgress _applicationProgress;
        private readonly string _context;
        private readonly TimeSpan _timeToLive;

        public ProgressToken(IDispatcher dispatcher, ApplicationProgress applicationProgress, TimeSpan timeToLive, [CallerMemberName] string callerMemberName = null)
        {
            if (applicationProgress == null)
            {
                throw new ArgumentNullException("applicationProgress");
            }
            _applicationProgress = applicationProgress;
            _context = callerMemberName;
            _timeToLive = timeToLive;
            Id = Guid.NewGuid();

            // The expiry wait starts at construction, so the time-to-live counts from when Begin
            // is called.
            dispatcher.ToBackground(WaitForExpiryAsync);
        }

        public bool HasCompleted { get; private set; }

        public bool HasExpired { get; private set; }

        public Guid Id { get; private set; }

        public void Dispose()
        {
            // After expiry Dispose does nothing, because the expiry path has already ended the
            // task.
            if (!HasExpired)
            {
                HasCompleted = true;

                Finish();
            }
        }
        
        private void Finish()
        {
            _applicationProgress.EndTask(this);
        }

        private async Task WaitForExpiryAsync()
        {
            await Task.Delay(_timeToLive);
            
            // A token disposed before the delay ends is not ended a second time.
            if (!HasCompleted)
            {
                HasExpired = true;

                Finish();
            }
        }
    }
}
