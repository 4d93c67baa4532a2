// Stand-in for Windows.Globalization.GeographicRegion (Windows Runtime): the user's home region, from .NET's current region.
using System.Globalization;

namespace Windows.Globalization
{
    public sealed class GeographicRegion
    {
        private readonly RegionInfo region;

        public GeographicRegion()
        {
            this.region = RegionInfo.CurrentRegion;
        }

        public string CodeTwoLetter => this.region.TwoLetterISORegionName;

        public string CodeThreeLetter => this.region.ThreeLetterISORegionName;

        public string DisplayName => this.region.DisplayName;
    }
}
