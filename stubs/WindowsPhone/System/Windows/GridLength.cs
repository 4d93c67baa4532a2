// Stand-in for Silverlight's System.Windows.GridLength.
namespace System.Windows
{
    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel)
        {
        }

        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);

        public double Value { get; }

        public GridUnitType GridUnitType { get; }

        public bool IsAuto => GridUnitType == GridUnitType.Auto;

        public bool IsStar => GridUnitType == GridUnitType.Star;

        public bool IsAbsolute => GridUnitType == GridUnitType.Pixel;
    }
}
