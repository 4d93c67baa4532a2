// Stand-in for Windows Phone's Microsoft.Phone.Shell.FlipTileData.
using System;

namespace Microsoft.Phone.Shell
{
    public class FlipTileData : ShellTileData
    {
        public string BackTitle { get; set; }

        public string BackContent { get; set; }

        public string WideBackContent { get; set; }

        public int? Count { get; set; }

        public Uri SmallBackgroundImage { get; set; }

        public Uri BackgroundImage { get; set; }

        public Uri BackBackgroundImage { get; set; }

        public Uri WideBackgroundImage { get; set; }

        public Uri WideBackBackgroundImage { get; set; }

        internal override string Describe() => base.Describe() + " Count=" + Count + " BackContent=" + BackContent;
    }
}
