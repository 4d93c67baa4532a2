/*
 * Represents one unit of tracked work that ends when it is disposed or when its time to live runs
 * out, whichever comes first. Either way it reports back through EndTask on the progress object
 * that created it.
 */
using Nokia.Entertainment.Music.Client.Models.Application;
#region Namespaces
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
#endregion

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    public sealed class ProgressToken : IProgressToken
    {
        private readonly IApplicationProgress _applicationProgress;
        private readonly string _context;
        private readonly TimeSpan _timeToLive;

        public ProgressToken(IApplicationProgress applicationProgress, TimeSpan timeToLive, [CallerMemberName] string callerMemberName = null)
        {
            if (applicationProgress == null)
            {
                throw new ArgumentNullException("applicationProgress");
            }

            _applicationProgress = applicationProgress;
            _context = callerMemberName;
            _timeToLive = timeToLive;
            this.Id = Guid.NewGuid();

            // Starts the expiry wait on a thread-pool thread as soon as the token exists.
            Task.Run(() => WaitForExpiry());
        }

        #region IProgressToken Members
        public bool HasCompleted { get; private set; }

        public Guid Id { get; private set; }

        public bool HasExpired { get; private set; }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            // An expired token was already ended by the timer, so disposing it afterwards does
            // nothing.
            if (this.HasExpired)
            {
                return;
            }

            this.HasCompleted = true;
            this.Finish();
        }
        #endregion

        #region Private Methods
        private void Finish()
        {
            _applicationProgress.EndTask(this);
        }

        private void WaitForExpiry()
        {
            // Blocks this pool thread for the whole time to live, e.g. the default 20 seconds from
            // ApplicationProgress.
            Task.Delay(_timeToLive).Wait();
            if (this.HasCompleted)
            {
                return;
            }

            this.HasExpired = true;
            this.Finish();
        }
        #endregion
    }
}
