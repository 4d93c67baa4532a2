/*
 * Provides a motion monitor that never reports motion. Both queries first wait for the base class
 * initialisation, whose core step succeeds at once, and then answer with no reading and not
 * supported.
 */
using Nokia.Music.Features;
using Nokia.Music.Features.MotionMonitor;
using Nokia.Music.Features.Utilities;
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public class MotionMonitor : InitialisableLockBase, IMotionMonitor
    {
        public MotionMonitor(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        public async Task<MotionReading> GetCurrentReadingAsync()
        {
            await InitialiseAsync();

            return null;
        }

        public async Task<bool> IsSupportedAsync()
        {
            await InitialiseAsync();

            return false;
        }

        protected override Task<bool> InitialiseCore()
        {
            return Task.FromResult(true);
        }
    }
}
