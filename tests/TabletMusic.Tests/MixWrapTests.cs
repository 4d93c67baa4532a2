using System;
using System.Linq;
using Xunit;

namespace TabletMusic.Tests
{
    /// <summary>A mix played to its end (GarvaToPlaylistProvider).</summary>
    public class MixWrapTests
    {
        [Fact]
        public void SkippingPastAMixsLastTrackStartsItAgainFromItsFirstTrack()
        {
            using (var run = new LauncherRun())
            {
                // Mix m500 has the stand-in catalogue's 16 tracks, Dusk Road first and Ice Roads last; each skip is waited
                // for by the track it leads to.
                string[] next =
                {
                    "Paper Heart", "Last Light", "Static", "Canal Street Lights", "Paper Heart (Single Edit)", "The Ferryman",
                    "Cider Moon", "Resistor", "Midnight Sun", "Fog Horn Blues", "Tidal Glow", "Kite Line", "Sauna Song",
                    "Elbe Walk", "Ice Roads",
                };
                // The track after the last one has no text of its own to wait for: the wait gives it time.
                run.Run(LauncherRun.PassFirstUse + "open nokia-music://play/mix/?id=m500\n" + LauncherRun.UntilPlaying
                    + string.Concat(next.Select(name => "tap SkipForward\nuntil 60 [tile] " + name + " |\n")) + "tap SkipForward\nwait 5");
                int last = run.ErrorOutput.IndexOf("[tile] Ice Roads |", StringComparison.Ordinal);
                Assert.True(last >= 0, "the mix's last track did not play");
                string afterLast = run.ErrorOutput.Substring(last + 1);
                Assert.StartsWith("[tile] Dusk Road |", afterLast.Substring(afterLast.IndexOf("[tile] ", StringComparison.Ordinal)));
            }
        }
    }
}
