using Xunit;

namespace Accessories.Tests
{
    /// <summary>Settings' terms of use and privacy policy are links that open in the phone's browser.</summary>
    public class SettingsLinksTests
    {
        [Fact]
        public void TheTermsAndPrivacyLinksOpenInTheBrowser()
        {
            using (var run = new LauncherRun())
            {
                run.MainPage();
                run.Do("menu 1");
                run.ShowUntil("PrivacyPolicy");
                run.Do("tap TermsOfUse\ntap PrivacyPolicy");
                run.WaitUntil(() => run.Output.Contains("[launched] WebBrowserTask Uri=http://www.microsoft.com/mobile/serviceterms")
                    && run.Output.Contains("[launched] WebBrowserTask Uri=http://www.microsoft.com/mobile/privacypolicy"));
            }
        }
    }
}
