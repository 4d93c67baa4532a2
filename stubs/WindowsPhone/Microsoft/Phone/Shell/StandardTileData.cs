// Stand-in for Windows Phone's Microsoft.Phone.Shell.StandardTileData.
using System;

namespace Microsoft.Phone.Shell
{
    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }

        public int? Count { get; set; }

        public string BackTitle { get; set; }

        public Uri BackBackgroundImage { get; set; }

        public string BackContent { get; set; }

        internal override string Describe() => base.Describe() + " Count=" + Count + " BackContent=" + BackContent;
    }
}
