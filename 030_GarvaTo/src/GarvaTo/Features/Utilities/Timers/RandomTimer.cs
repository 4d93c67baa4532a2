/*
 * Raises Fired repeatedly after random delays on a Task.Run loop until it is stopped. Start sets
 * the bounds to average plus or minus deviation, in milliseconds. Stop cancels the token; the loop
 * exits after its current delay and then clears _cancel, and only after that can Resume or Start
 * begin a new loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using GarvaTo.Features.Extensions;

namespace GarvaTo.Features.Utilities.Timers
{
    public class RandomTimer : IRandomTimer
    {
        private System.Random _rand;
        private CancellationTokenSource _cancel = null;
        private int _minimum;
        private int _range;

        public RandomTimer()
        {
            _rand = new System.Random();
        }

        public event EventHandler Fired;

        public void Start(int average, int deviation)
        {
            // For example, average 1000 and deviation 200 give minimum 800 and range 400, so each
            // delay falls between 800 and 1199 ms.
            this._minimum = average - deviation;
            this._range = deviation * 2;
            this.DoStart();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2007:DoNotDirectlyAwaitATask", Justification = "Warning suppressed to reflec code in another solution path that could not be resolved")]
        private void DoStart()
        {
            // While a loop is running, or stopped but still finishing its delay, no second loop is
            // started, so Resume straight after Stop can do nothing.
            if (this._cancel != null)
            {
                return;
            }

            this._cancel = new CancellationTokenSource();

            try
            {
                Task.Run(async () =>
                {
                    while (!this._cancel.IsCancellationRequested)
                    {
                        // The delay does not use the token, so Stop takes effect only when the
                        // current delay ends.
                        await Task.Delay(this._minimum + this._rand.Next(this._range));
                        // Checking again after the delay means that a Stop during the delay
                        // suppresses the last Fired.
                        if (!this._cancel.IsCancellationRequested)
                        {
                            this.Fired.SafeInvoke(this, EventArgs.Empty);
                        }
                    }
                    this._cancel = null;
                }, this._cancel.Token);
            }
            catch (TaskCanceledException)
            {
            }
        }

        /// <summary>
        /// Restarts using the bounds from the last Start.
        /// </summary>
        public void Resume()
        {
            this.DoStart();
        }

        public void Stop()
        {
            if (this._cancel != null)
            {
                this._cancel.Cancel();
            }
        }
    }
}
