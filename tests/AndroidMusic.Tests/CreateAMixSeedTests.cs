using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// Issue 48: the create-a-mix page's artist seeds.
    /// </summary>
    public class CreateAMixSeedTests
    {
        private const string SignInToMain = "until 60 webView: web page http\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 [5] Farewell Mix | Farewell Mix\n";

        private const string MainLink = "garvato://show/main/";

        // Three seeds disable "Add artist"; the delete button removes the last one and enables it again.
        [Fact]
        public void DeletingOneOfThreeSeedsEnablesAddArtistAgain()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 3\nuntil 60 createMixButton\ntap createMixButton\nuntil 60 activity: CreateAMixView\n" +
                    "type artistSearchBox Mira\nuntil 60 [0] Mira Sol\npick artistSuggestionsList 0\nuntil 60 mixName: Mira Sol\n" +
                    "tap addArtistButton\ntype artistSearchBox Lanterns\nuntil 60 [0] The Paper Lanterns\npick artistSuggestionsList 0\nuntil 60 mixName: Mira Sol & The Paper Lanterns\n" +
                    "tap addArtistButton\ntype artistSearchBox Neon\nuntil 60 [0] Neon Tidal\npick artistSuggestionsList 0\nuntil 60 mixName: Mira Sol, The Paper Lanterns & Neon Tidal\nshow\n" +
                    "tap deleteArtistButton\nuntil 30 mixName: Mira Sol & The Paper Lanterns\nwait 2\nshow", MainLink);

                Assert.Contains("addArtistButton: Add artist (disabled)", LauncherRun.After(output, "pick artistSuggestionsList 0"));
                string twoSeeds = LauncherRun.LastShow(output);
                Assert.Contains("mixName: Mira Sol & The Paper Lanterns", twoSeeds);
                Assert.Contains("addArtistButton: Add artist", twoSeeds);
                Assert.DoesNotContain("addArtistButton: Add artist (disabled)", twoSeeds);
            }
        }
    }
}
