// Stand-in for Windows Phone's Microsoft.Phone.Shell.CycleTileData.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public class CycleTileData : ShellTileData
    {
        public int? Count { get; set; }

        public Uri SmallBackgroundImage { get; set; }

        public IEnumerable<Uri> CycleImages { get; set; }
    }
}
