/*
 * Column bit flags (8 and 16), ORed with TileRow values to form TileSection values.
 */
namespace GarvaTo.Features.Taste
{
    public enum TileColumn
    {
        None,
        Left = 8,
        Right = 16,
    }
}
