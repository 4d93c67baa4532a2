using System;
using MusicService;
using Nokia.Music;
using Nokia.Music.Private.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MusicApi.Tests
{
    /// <summary>
    /// Starts the music service stand-in on a free port and points the clients at it through
    /// the base address setting.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public ServiceFixture()
        {
            this.Host = new MusicServiceHost();
            this.Host.Start(0);
            MusicServiceEndpoint.BaseUrl = this.Host.BaseAddress;
        }

        public MusicServiceHost Host { get; private set; }

        public TestClientSettings Settings()
        {
            return new TestClientSettings { EntApiClientToken = "test-client" };
        }

        public MusicClient Client(TestClientSettings settings = null)
        {
            return new MusicClient(settings ?? this.Settings());
        }

        public void Dispose()
        {
            MusicServiceEndpoint.BaseUrl = null;
            this.Host.Stop();
        }
    }

    [CollectionDefinition("service")]
    public sealed class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
