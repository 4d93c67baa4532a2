using Xunit;

namespace AndroidMusic.Tests
{
    /// <summary>
    /// One short run per job from the launcher's start on the stand-ins.
    /// </summary>
    public class MixJobsTests
    {
        /// <summary>Opened with a link to the main page: sign in on the web page, then the main shell.</summary>
        private const string SignInToMain = "until 60 webView: web page http\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 [5] Farewell Mix | Farewell Mix\n";

        private const string MainLink = "garvato://show/main/";

        // Two artists found through the service's artist suggestions make a mix that plays.
        [Fact]
        public void CreateAMixFromTwoArtistSeedsPlaysIt()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 3\nuntil 60 createMixButton\ntap createMixButton\nuntil 60 activity: CreateAMixView\n" +
                    "type artistSearchBox Mira\nuntil 60 [0] Mira Sol\npick artistSuggestionsList 0\nuntil 60 mixName: Mira Sol\n" +
                    "tap addArtistButton\ntype artistSearchBox Lanterns\nuntil 60 [0] The Paper Lanterns\npick artistSuggestionsList 0\nuntil 60 mixName: Mira Sol & The Paper Lanterns\nshow\n" +
                    "tap playMixButton\nuntil 60 player_mix_name: Mira Sol & The Paper Lanterns\nshow\nrequests", MainLink);

                string seeds = LauncherRun.After(output, "pick artistSuggestionsList 0");
                Assert.Contains("mixName: Mira Sol & The Paper Lanterns", seeds);
                Assert.Contains("playMixButton", seeds);
                string player = LauncherRun.LastShow(output);
                Assert.Contains("activity: PlayerView", player);
                Assert.Contains("player_mix_name: Mira Sol & The Paper Lanterns", player);
                Assert.Contains("player_artist_name: Mira Sol", player);
                Assert.Contains("GET /1.x/gb/suggestions/musicartist?token=local&q=Lanterns", LauncherRun.After(output, "requests"));
            }
        }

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

        // A group's mix taken offline is downloaded (tracks fetched from the service, moved into place) and
        // plays from the offline page with no network.
        [Fact]
        public void MixTakenOfflinePlaysWithoutNetwork()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 1\nuntil 60 [0] Genres | 3\npick genreList 0\nuntil 60 [2] Electro Pop | Take offline\ntap expanded_menu_first\nuntil 60 Ready to play offline\ntap DialogButton1\n" +
                    "notifications\nrequests\nback\nuntil 60 [0] Genres | 3\nup\npick NavigationList 4\nuntil 60 [0] Guitar Anthems | 30 days left offline\nshow\n" +
                    "net none\npick OfflineMixes 0\nuntil 60 player_mix_name: Guitar Anthems\nshow", MainLink);

                Assert.Contains("[notification 1] Guitar Anthems — Ready to play offline", LauncherRun.After(output, "notifications"));
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("&offline=true", requests);
                Assert.Contains("GET /streams/t300/high.mp3 -> 200", requests);
                Assert.Contains("[0] Guitar Anthems | 30 days left offline", LauncherRun.After(output, "pick NavigationList 4"));
                string player = LauncherRun.LastShow(output);
                Assert.Contains("activity: PlayerView", player);
                Assert.Contains("player_mix_name: Guitar Anthems", player);
                Assert.Contains("player_song_name: Dusk Road", player);
            }
        }

        // The drawer's themes page (the views container's GarvaTo.Droid.Views.ThemesView) lists the
        // service's mix groups, the general ones only (not the genre groups); a group's mixes show.
        [Fact]
        public void ThemesPageListsTheGroupsAndAGroupsMixes()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 2\nuntil 60 [0] Moods | 2\nshow\npick themeList 0\nuntil 60 [1] Electro Pop | Take offline\nshow", MainLink);

                string themes = LauncherRun.After(output, "pick NavigationList 2");
                Assert.Contains("activity: MainContainerView \"Mixes categories view\"", themes);
                Assert.Contains("themeList", themes);
                Assert.Contains("[0] Moods | 2", themes);
                Assert.DoesNotContain("Genres | 3", themes);
                string group = LauncherRun.LastShow(output);
                Assert.Contains("activity: RadioGroupDrilldownView \"Moods\"", group);
                Assert.Contains("[0] Sunday Morning | Take offline", group);
            }
        }

        // A link to the mixes page shows the genre groups, as the drawer's genres item does.
        [Fact]
        public void LinkToTheMixesPageShowsTheGenreGroups()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain + "open garvato://show/mixes/\nuntil 60 [0] Genres | 3\nshow", MainLink);

                string genres = LauncherRun.LastShow(output);
                Assert.Contains("activity: MainContainerView \"Mix genres view\"", genres);
                Assert.Contains("genreList", genres);
                Assert.Contains("[0] Genres | 3", genres);
                Assert.DoesNotContain("rvDataList", genres);
            }
        }

        // Opened with a web link to a mix, http://HOST/mixes/GROUP/MIX, it plays that mix. The mix id is the
        // segment after the group's; the group's (0) names no mix, and the service refuses its session.
        [Fact]
        public void OpenedWithAWebMixLinkPlaysTheMixAfterTheGroup()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(
                    "until 60 webView: web page http\nsubmit webView username=listener@example.org&password=open-sesame\nuntil 60 player_mix_name: Farewell Mix\nshow\nrequests",
                    "http://tunes.example/mixes/0/104358835");

                string show = LauncherRun.LastShow(output);
                Assert.Contains("activity: PlayerView", show);
                Assert.Contains("player_mix_name: Farewell Mix", show);
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("/adsplaysessions/", requests);
                Assert.DoesNotContain("-> 404", requests);
            }
        }

        // After the audio advert that starts "Sunday Morning" the next track plays; the player page offers
        // pause as the playback service's notification does, from the moment the track shows.
        [Fact]
        public void PlayerPageFollowsPlaybackAfterTheAudioAdvert()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "pick rvDataList 4\nuntil 60 player_song_name: The Ferryman\nshow\nnotifications", MainLink);

                string player = LauncherRun.LastShow(output);
                player = player.Substring(0, player.IndexOf("> notifications", System.StringComparison.Ordinal));
                Assert.Contains("activity: PlayerView \"Sunday Morning\"", player);
                Assert.Contains("playerPause", player);
                Assert.DoesNotContain("playerPlay", player);
                Assert.Contains("The Ferryman — Old Oak Ramblers - Sunday Morning {dislike, pause, next, like}", LauncherRun.After(output, "notifications"));
            }
        }

        // Minimizing the player of a playing mix leaves the mini player with the playing track on the
        // group page it came from.
        [Fact]
        public void MinimizedPlayerShowsTheMiniPlayerOnTheGroupPage()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 1\nuntil 60 [0] Genres | 3\npick genreList 0\nuntil 60 [2] Electro Pop | Take offline\npick MixesList 1\n" +
                    "until 60 player_artist_name: Blue Harbour Quartet\nshow\ntap playerMinimize\nuntil 60 miniplayer_song_detail\nshow", MainLink);

                string player = LauncherRun.After(output, "until 60 player_artist_name: Blue Harbour Quartet");
                int at = player.IndexOf("player_song_name: ", System.StringComparison.Ordinal);
                Assert.True(at >= 0, player);
                string song = player.Substring(at + 18).Split('\n')[0].Trim();
                string group = LauncherRun.LastShow(output);
                Assert.Contains("activity: RadioGroupDrilldownView \"Genres\"", group);
                Assert.Contains("miniplayer_placeholder", group);
                Assert.Contains("  song_name: " + song, group);
                Assert.Contains("artist_name: Blue Harbour Quartet", group);
                Assert.Contains("playerPause", group);
            }
        }

        // Without a taste profile the "my mix" tile opens the taste selection: a genre, then an artist
        // found by search; done likes the ticked artists at the service (favourites); continue opens the "Play me" page,
        // whose button plays "play me" from them.
        [Fact]
        public void TasteSelectionLikesTheChosenArtistsAndPlayMePlaysThem()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "pick rvDataList 0\nuntil 60 genreSelectionNextButton: Continue (disabled)\nshow\npick genreSelectionList 0\ntap genreSelectionNextButton\nuntil 60 [1] [ ] The Paper Lanterns\nshow\n" +
                    "type artistSelectionSearchBox Mira\nuntil 60 [0] Mira Sol\npick artistSelectionSuggestions 0\nuntil 60 [0] [x] Mira Sol\n" +
                    // The genre and artist saves show nothing when they are done: a fixed wait before the requests are read.
                    "tap artistSelectionDoneButton\nuntil 60 artistSelectionContinueButton: Continue\nwait 3\nshow\nrequests\n" +
                    "tap artistSelectionContinueButton\nuntil 60 playMeButton: Play me\ntap playMeButton\nuntil 60 player_mix_name: Play me\nshow", MainLink);

                int tile = output.IndexOf("> pick rvDataList 0", System.StringComparison.Ordinal);
                string genres = output.Substring(tile, output.IndexOf("> pick genreSelectionList", System.StringComparison.Ordinal) - tile);
                Assert.Contains("activity: GenreSelectionView", genres);
                Assert.Contains("genreSelectionNextButton: Continue (disabled)", genres);
                string artists = LauncherRun.After(output, "tap genreSelectionNextButton");
                Assert.Contains("[1] [ ] The Paper Lanterns", artists);
                string done = LauncherRun.After(output, "tap artistSelectionDoneButton");
                Assert.Contains("[0] [x] Mira Sol", done);
                Assert.Contains("artistSelectionContinueButton: Continue", done);
                string requests = LauncherRun.After(output, "requests");
                Assert.Contains("PUT /1.x/users/6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11/relationships/genres/", requests);
                Assert.Contains("PUT /1.x/users/6f1c1b2e-4f7d-4d52-9a3c-2b7e5c1d0a11/relationships/favourite/", requests);
                string player = LauncherRun.LastShow(output);
                Assert.Contains("player_mix_name: Play me", player);
                Assert.Contains("player_artist_name: Mira Sol", player);
            }
        }

        // Search finds the artist (and nothing for an unknown name); the artist's page and one of
        // their albums show the catalogue's details.
        [Fact]
        public void SearchFindsAnArtistAndShowsTheirPageAndAlbum()
        {
            using (var run = new LauncherRun())
            {
                string output = run.Run(SignInToMain +
                    "up\npick NavigationList 1\nuntil 60 [0] Genres | 3\npick genreList 0\nuntil 60 [2] Electro Pop | Take offline\nmenu 0\nuntil 60 [0] Search (open)\n" +
                    "type searchView Zzyzx\nenter searchView\nuntil 60 no_search_results: Search results no results\nuntil 60 track_count_button: Tracks (0)\nshow\n" +
                    "menu 0\ntype searchView Lanterns\nenter searchView\nuntil 60 track_count_button: Tracks (6)\nuntil 60 [0] The Paper Lanterns\nshow\n" +
                    "pick artists_list_search 0\nuntil 60 artist_details_biography: A four-piece\nuntil 60 [0] Northern Static\nshow\n" +
                    "pick artist_details_albums 0\nuntil 60 album_detail: Rock, 2014, 2 tracks\nuntil 60 [1] Canal Street Lights\nshow", MainLink);

                string nothing = LauncherRun.After(output, "type searchView Zzyzx");
                nothing = nothing.Substring(0, nothing.IndexOf("> menu 0", System.StringComparison.Ordinal));
                Assert.Contains("track_count_button: Tracks (0)", nothing);
                Assert.DoesNotContain("artists_list_search", nothing);
                string results = LauncherRun.After(output, "type searchView Lanterns");
                Assert.Contains("track_count_button: Tracks (6)", results);
                Assert.Contains("[0] The Paper Lanterns", results);
                string artist = LauncherRun.After(output, "pick artists_list_search 0");
                Assert.Contains("activity: ArtistDetailsView", artist);
                Assert.Contains("artist_details_biography: A four-piece guitar band", artist);
                Assert.Contains("[0] Northern Static", artist);
                string album = LauncherRun.LastShow(output);
                Assert.Contains("activity: AlbumDetailsView", album);
                Assert.Contains("AlbumName: Northern Static", album);
                Assert.Contains("album_detail: Rock, 2014, 2 tracks", album);
                Assert.Contains("[1] Canal Street Lights", album);
            }
        }
    }
}
