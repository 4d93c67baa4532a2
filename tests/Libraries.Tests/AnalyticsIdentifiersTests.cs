using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Nokia.Analytics.Identifiers;
using Windows.Storage;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>006: the analytics host identifier is made once and kept in the app's local folder.</summary>
    public class AnalyticsIdentifiersTests
    {
        public AnalyticsIdentifiersTests()
        {
            // Keep the stand-in's app data out of the user's home while testing.
            if (Environment.GetEnvironmentVariable(ApplicationData.DataFolderVariable) == null)
            {
                Environment.SetEnvironmentVariable(ApplicationData.DataFolderVariable, Path.Combine(Path.GetTempPath(), "Libraries.Tests-" + Guid.NewGuid().ToString("N")));
            }
        }

        [Fact]
        public async Task GeneratedHostIdIsAStoredSha1Identifier()
        {
            string id = await NMAIdentifiers.GeneratedHostId();

            Assert.Equal(20, Convert.FromBase64String(id).Length);
            Assert.Equal(id, await NMAIdentifiers.GeneratedHostId());

            string file = Path.Combine(ApplicationData.Current.LocalFolder.Path, "analytics", "identifiers", "analytics.identity.xml");
            string stored = Encoding.Unicode.GetString(File.ReadAllBytes(file));
            Assert.Contains("<Device>" + id + "</Device>", stored);
        }
    }
}
