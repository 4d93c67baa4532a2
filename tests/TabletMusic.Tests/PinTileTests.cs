using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>A station pinned to Start with its drawn tile image, and unpinned again; the recent mixes' play me entry is no mix to pin.</summary>
    public class PinTileTests
    {
        [Fact]
        public void PinningAStationDrawsItsTileImageAndPinsTheTileThatSelectingItAgainUnpins()
        {
            using (var run = new LauncherRun())
            {
                // The app bar's commands are enabled from a hop through the thread pool, and an enabled menu item has no text
                // of its own for `until` to wait for: the wait gives that hop time.
                // Pinning lets go of the selection: the pinned mix selected again offers Unpin (menu 6), which removes its tile.
                string output = run.Run(LauncherRun.PassFirstUse + "select TopStations 0\nwait 2\nmenu 5\nuntil 60 [start] pinned tile\n"
                    + "select TopStations 0\nwait 2\nshow\nmenu 6\nuntil 60 [start] unpinned tile\n"
                    // The recent mixes' "play me" entry is no mix: it is not selected, so nothing is offered to pin.
                    + "select RecentStations 0\nwait 2\nshow");
                int playMe = output.LastIndexOf("> show");
                Match pinned = Regex.Match(run.ErrorOutput, @"\[start\] pinned tile (\S+-Streaming) \((.+)\)");
                Assert.True(pinned.Success, run.ErrorOutput);
                Assert.Contains("Secondary tile '" + pinned.Groups[2].Value + "' created by user.", run.DebugLog);

                // The tile's logo is the PNG the provider drew: 150 x 150 pixels (PNG header width and height).
                byte[] image = File.ReadAllBytes(Path.Combine(run.LocalState, pinned.Groups[1].Value + ".png"));
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image[0..4]);
                Assert.Equal(new byte[] { 0, 0, 0, 150, 0, 0, 0, 150 }, image[16..24]);
                Assert.Contains("6: \"Unpin from Start\"\n", output.Substring(0, playMe).Replace("\r", string.Empty));
                Assert.Contains("[start] unpinned tile " + pinned.Groups[1].Value, run.ErrorOutput);
                Assert.Contains("Station '" + pinned.Groups[2].Value + "' was unpinned by user", run.DebugLog);
                Assert.Contains("5: \"Pin to Start\" (disabled)\n", output.Substring(playMe).Replace("\r", string.Empty));
            }
        }
    }
}
