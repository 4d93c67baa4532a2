using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Features;
using Nokia.Music.Features.Utilities;
using Xunit;

namespace FeaturesNokia.Tests
{
    public sealed class InitialisationTests
    {
        [Fact]
        public async Task ConcurrentCallersShareOneInitialisationAndAFailureIsRetried()
        {
            var model = new CountingModel { Succeed = false };

            Assert.False(await model.InitialiseAsync());
            model.Succeed = true;
            bool[] results = await Task.WhenAll(model.InitialiseAsync(), model.InitialiseAsync(), model.InitialiseAsync());

            Assert.All(results, Assert.True);
            Assert.Equal(2, model.Runs);
        }

        private sealed class CountingModel : InitialisableLockBase
        {
            private int _runs;

            public CountingModel()
                : base(new SimpleDispatcher())
            {
            }

            public bool Succeed { get; set; }

            public int Runs
            {
                get { return this._runs; }
            }

            protected override async Task<bool> InitialiseCore()
            {
                Interlocked.Increment(ref this._runs);
                await Task.Delay(20);
                return this.Succeed;
            }
        }
    }
}
