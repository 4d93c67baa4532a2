/*
 * Represents one unit of busy work that removes itself from ApplicationProgress either when
 * disposed or when its time to live passes, whichever comes first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace GarvaTo.Features.Progress
{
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

            // Starts the expiry wait as soon as the token exists, on the background dispatcher.
            dispatcher.ToBackground(WaitForExpiryAsync);
        }

        public bool HasCompleted { get; private set; }
        public bool HasExpired { get; private set; }
        public Guid Id { get; private set; }

        public void Dispose()
        {
            // Dispose after expiry does nothing; repeated Dispose calls reach EndTask again, which
            // ignores tokens no longer listed.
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

            // A token disposed before the delay ends is not marked expired.
            if (!HasCompleted)
            {
                HasExpired = true;
                Finish();
            }
        }
    }
}
