using System;
using System.Threading.Tasks;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Utilities.Logging;
using Xunit;

namespace FeaturesGarvaTo.Tests
{
    /// <summary>
    /// The enhanced-logging level: one the user sets on the device outranks the service's.
    /// </summary>
    public sealed class EnhancedLoggingLevelTests : IDisposable
    {
        private readonly TestHost _host = new TestHost();

        public void Dispose()
        {
            _host.Dispose();
        }

        [Fact]
        public async Task TheLevelTheUserSetStaysWhenSignInReadsTheServiceLevel()
        {
            var configuration = new EnhancedLoggingConfiguration(_host);
            await configuration.SaveLogLevelAsync(EnhancedLoggingConfigSource.Client, LogLevel.Debug, DateTime.UtcNow.AddDays(7));

            // After sign-in the service has no level for this user, so its level is deleted.
            await configuration.DeleteAsync(EnhancedLoggingConfigSource.Server);

            Assert.Equal(LogLevel.Debug, configuration.LogLevel);
            Assert.Equal(LogLevel.Debug, await new EnhancedLoggingConfiguration(_host).LoadSavedLogLevelAsync());
        }
    }
}
