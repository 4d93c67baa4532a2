using Nokia.Music;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class MusicClientProvider
    {
        private static int _createCallCount = 0;

        /// <summary>Creates the instance of application music client</summary>
        /// <returns>the instance of music client</returns>
        public IMusicClient Create()
        {
            // Allows two calls before throwing, since the counter is checked before it is
            // incremented.
            if (_createCallCount > 1)
            {
                throw new System.InvalidOperationException("Should be singleton!");
            }

            _createCallCount++;

            return Kernel_MusicClientFactory.Get().Create();
        }
    }
}
