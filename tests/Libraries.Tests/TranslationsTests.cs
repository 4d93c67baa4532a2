using System.Linq;
using System.Reflection;
using Nokia.Media.MusicClient.Translations;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>026: the app's strings come from the embedded English table.</summary>
    public class TranslationsTests
    {
        [Fact]
        public void EveryStringOfTheTableIsFound()
        {
            var properties = typeof(Resource).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)).ToList();

            Assert.Equal(688, properties.Count);
            Assert.All(properties, p => Assert.False(string.IsNullOrWhiteSpace((string)p.GetValue(null)), p.Name));
        }

        [Fact]
        public void FormattedStringsTakeTheirCallersArguments()
        {
            Assert.Equal("Abba, Queen and Blur", string.Format(Resource.ArtistRadioTitle3Artists, "Abba", "Queen", "Blur"));
            Assert.Contains("42", string.Format(Resource.DownloadStateDownloading, 42));
            var nextPayment = string.Format(Resource.PremiumDetailsNextPayment, "4.99", "1 May");
            Assert.Contains("4.99", nextPayment);
            Assert.Contains("1 May", nextPayment);
        }
    }
}
