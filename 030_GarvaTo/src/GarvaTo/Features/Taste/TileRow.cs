/*
 * Row bit flags (2 and 4), ORed with TileColumn to build quadrants, for example TopLeft = 2 | 8 =
 * 10.
 */
namespace GarvaTo.Features.Taste
{
    public enum TileRow
    {
        None,
        Top = 2,
        Bottom = 4,
    }
}
