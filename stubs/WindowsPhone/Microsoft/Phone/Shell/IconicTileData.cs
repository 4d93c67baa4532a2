// Stand-in for Windows Phone's Microsoft.Phone.Shell.IconicTileData.
using System;
using System.Windows.Media;

namespace Microsoft.Phone.Shell
{
    public class IconicTileData : ShellTileData
    {
        public int? Count { get; set; }

        public Uri IconImage { get; set; }

        public Uri SmallIconImage { get; set; }

        public string WideContent1 { get; set; }

        public string WideContent2 { get; set; }

        public string WideContent3 { get; set; }

        public Color BackgroundColor { get; set; }

        internal override string Describe() => base.Describe() + " Count=" + Count + " WideContent1=" + WideContent1;
    }
}
