/*
 * Extends the taste profile with setters for its default state and for recording creation.
 */
using GarvaTo.Features.Account.Taste;

namespace GarvaTo.Features.Taste
{
    public interface ISetTasteProfile : ITasteProfile
    {
        void SetDefaultProfileState(bool hasProfile);

        void ProfileCreated();
    }
}
