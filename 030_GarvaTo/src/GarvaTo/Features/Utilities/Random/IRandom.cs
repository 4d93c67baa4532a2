/*
 * Random number source for integers in a range, doubles and booleans.
 */
namespace GarvaTo.Features.Utilities.Random
{
    public interface IRandom
    {
        int Next(int max);
        int Next(int min, int max);
        double NextDouble();
        bool Bool(float? removeProportion);
    }
}
