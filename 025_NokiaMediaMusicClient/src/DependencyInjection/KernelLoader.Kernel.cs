using System;

namespace Nokia.Media.MusicClient.DependencyInjection
{
    public static partial class KernelLoader
    {
        private static readonly KernelServiceProvider KernelProvider = new KernelServiceProvider();

        /// <summary>
        /// Gets the services of the dependency set-up by type, for code that is not itself set up by
        /// it (pages created by the frame).
        /// </summary>
        public static IServiceProvider Kernel
        {
            get { return KernelProvider; }
        }
    }
}
