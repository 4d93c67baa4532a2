using System;
using System.Collections.Generic;
using System.Text;
using Nokia.Utilities;
using Nokia.Utilities.Cryptography;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Logging;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>041: text helpers, culture and logging that the apps' models call.</summary>
    public class UtilitiesTextTests
    {
        private sealed class RecordingLogger : ILogger
        {
            public readonly List<string> Lines = new List<string>();

            public void Close() => Lines.Clear();

            public void Debug(object caller, string message, params object[] args) => Lines.Add("D " + string.Format(message, args));

            public void Error(object caller, string message, params object[] args) => Lines.Add("E " + string.Format(message, args));

            public string GetContent(int maxLines) => string.Join("\n", Lines);

            public string GetContent() => string.Join("\n", Lines);

            public void Info(object caller, string message, params object[] args) => Lines.Add("I " + string.Format(message, args));

            public void Warning(object caller, string message, params object[] args) => Lines.Add("W " + string.Format(message, args));
        }

        [Fact]
        public void TokeniserFillsKnownTokensAndBlanksUnknownOnes()
        {
            var tokeniser = new Tokeniser();
            tokeniser.Add("territory", "gb");
            tokeniser.Add("territory", "fi");

            Assert.Equal("/fi/mixes/", tokeniser.Tokenise("/{territory}/mixes/{unknown}"));
            Assert.Equal("/", tokeniser.Tokenise("/{TERRITORY}"));
        }

        [Fact]
        public void StringHelpersFormatLabelsForTheUi()
        {
            var sb = new StringBuilder();
            sb.AppendWithDelimiter("Abba");
            sb.AppendWithDelimiter(" ");
            sb.AppendWithDelimiter("Queen");

            Assert.Equal("Abba, Queen", sb.ToString());
            Assert.Equal("O'neil Smith", "o'NEIL smith".ToTitleCase());
            Assert.Equal("-", string.Empty.SafeAppBarString());
            Assert.Equal("Mix", "TheMix".RemovePrefix("the", true));
            Assert.Equal("the", "the".RemovePrefix("the", true));
            Assert.Equal("Hello world...", "Hello world again and again".CreateExcerpt(20));
        }

        [Fact]
        public void QueryStringIsDecodedIntoKeysAndValues()
        {
            var query = new Uri("/Pages/Store/SearchResults.xaml?searchText=AC%2FDC&empty=&flag", UriKind.Relative).GetQueryString();

            Assert.Equal("AC/DC", query["searchText"]);
            Assert.Null(query["empty"]);
            Assert.Null(query["flag"]);
            Assert.Empty(new Uri("http://127.0.0.1/page").GetQueryString());
            Assert.True(((Uri)null).IsNullOrEmpty());
        }

        [Fact]
        public void Md5StringIsTheLowerCaseHexDigest()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5.GetMd5String("abc"));
        }

        [Fact]
        public void CultureChangeRaisesOneEventOnlyWhenSomethingChanged()
        {
            var culture = new ApplicationCulture(new System.Globalization.CultureInfo("en-GB"));
            var changes = 0;
            culture.CultureChanged += (s, e) => changes++;

            culture.ChangeTerritory("gb");
            culture.ChangeCulture("FI", "fi");
            culture.ChangeLanguage(null);

            Assert.Equal(1, changes);
            Assert.Equal("FI", culture.Territory);
            Assert.Equal("fi", culture.Language);
        }

        [Fact]
        public void LoggerPassesMessagesToTheInstalledLogger()
        {
            var previous = Logger.LoggerInstance;
            var logger = new RecordingLogger();
            Logger.LoggerInstance = logger;
            try
            {
                Logger.Error(this, "failed {0}", 1);
                Logger.Warning(this, "slow {0}", 2);
                Logger.Info(this, "started");

                Assert.Contains("E failed 1", logger.Lines);
                Assert.Contains("W slow 2", logger.Lines);
                Assert.Contains("I started", logger.Lines);
            }
            finally
            {
                Logger.LoggerInstance = previous;
            }
        }
    }
}
