// Stand-in for Windows.UI.Xaml.Data.RelativeSource. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Data
{
    public class RelativeSource
    {
        public RelativeSource()
        {
        }

        public RelativeSource(RelativeSourceMode mode)
        {
            Mode = mode;
        }

        public RelativeSourceMode Mode { get; set; }
    }
}
