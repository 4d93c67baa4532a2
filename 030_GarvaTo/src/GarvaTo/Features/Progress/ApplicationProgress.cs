/*
 * Tracks the progress tokens handed out by Begin and keeps a busy indicator on while any remain.
 * Begin lists a new token and sets busy; each token reports back through EndTask when disposed or
 * expired, and busy is cleared once the list is empty. The control is held in a static field, so
 * every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GarvaTo.Features.Progress
{
    public sealed class ApplicationProgress : IApplicationProgress
    {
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
            set { _progressControl = value; }
        }

        internal void EndTask(IProgressToken progressToken)
        {
            if (progressToken == null)
            {
                throw new ArgumentException("progressToken");
            }

            lock (_tasks)
            {
                // Tokens already removed are ignored, so a token finishing twice does not change
                // the busy state again.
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
            return Begin(DefaultProgressTimeToLiveInSeconds, callerMemberName);
        }

        public IProgressToken Begin(int timeout, [CallerMemberName] string callerMemberName = null)
        {
            // Timeout is in seconds; the token ends itself if not disposed before it runs out.
            var task = new ProgressToken(_dispatcher, this, TimeSpan.FromSeconds(timeout), callerMemberName);

            lock (_tasks)
            {
                _tasks.Add(task);
            }

            if (_progressControl != null)
            {
                SetIsBusy(true);
            }

            return task;
        }

        private void SetIsBusy(bool isBusy)
        {
            // The busy flag is set inside a dispatcher callback rather than on the calling thread.
            _dispatcher.ToUi(() => _progressControl.IsBusy = isBusy);
        }
    }
}
