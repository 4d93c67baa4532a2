using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

// Each launcher run has its own data folders and discovery ports, so the test classes run side by side; the tests of one
// class run one after another.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerClass)]

namespace Accessories.Tests
{
    internal static class TestThreads
    {
        /// <summary>The tests side by side wait on their launchers; the stand-in servers in this process (network devices,
        /// app highlights, analytics) answer from the thread pool, which must not wait for threads to be added.</summary>
        [ModuleInitializer]
        internal static void Start()
        {
            ThreadPool.SetMinThreads(64, 64);
        }
    }
}
