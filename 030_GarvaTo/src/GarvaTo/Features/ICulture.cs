/*
 * Territory and language as strings, inherited by IAccountInfo.
 */
namespace GarvaTo.Features
{
    public interface ICulture
    {
        string Territory { get; }
        string Language { get; }
    }
}
