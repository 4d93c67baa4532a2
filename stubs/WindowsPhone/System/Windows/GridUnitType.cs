// Stand-in for Silverlight's System.Windows.GridUnitType.
namespace System.Windows
{
    public enum GridUnitType
    {
        Auto,
        Pixel,
        Star,
    }
}
