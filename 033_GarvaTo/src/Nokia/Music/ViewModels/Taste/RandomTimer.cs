using System;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Features.Extensions;

namespace Nokia.Music.ViewModels.Taste
{
    public class RandomTimer : IRandomTimer
    {
        private Random _rand;
        private CancellationTokenSource _cancel;
        private int _minimum;
        private int _range;

        public event EventHandler Fired;
        
        public RandomTimer()
        {
            _rand = new Random();
        }
        
        /// <summary>
        /// Delays fall in [average - deviation, average + deviation), e.g. 5000 and 1000 give 4000
        /// to 5999 ms; deviation 0 makes Random.Next(0) return 0, so every delay is exactly
        /// average.
        /// </summary>
        public void Start(int average, int deviation)
        {
            _minimum = average - deviation;
            _range = deviation*2;
            DoStart();
        }

        private void DoStart()
        {
            // A non-cancelled source means a loop is already running, so Start and Resume never start a
            // second one; after Stop a new loop with its own source starts at once.
            if (_cancel != null && !_cancel.IsCancellationRequested)
            {
                return;
            }

            var cancel = new CancellationTokenSource();
            _cancel = cancel;
            try
            {
                Task.Run(async () =>
                {
                    while (!cancel.IsCancellationRequested)
                    {
                        // The minimum and range are read on each pass, so a later Start changes
                        // intervals of the running loop without restarting it.
                        var delay = _minimum + _rand.Next(_range);
                        await Task.Delay(delay);
                        
                        // Checked again after the delay so a Stop during the wait suppresses the
                        // pending Fired.
                        if (!cancel.IsCancellationRequested)
                        {
                            Fired.SafeInvoke(this, EventArgs.Empty);
                        }
                    }
                    // Cleared when the loop ends, unless a later start has already replaced it.
                    Interlocked.CompareExchange(ref _cancel, null, cancel);
                }, cancel.Token);
            }
            catch (TaskCanceledException)
            {
                // no problem
            }
        }

        public void Resume()
        {
            DoStart();
        }

        /// <summary>
        /// Only requests cancellation; the loop notices it after its current delay.
        /// </summary>
        public void Stop()
        {
            if (_cancel != null)
            {
                _cancel.Cancel();
            }
        }
    }
}
