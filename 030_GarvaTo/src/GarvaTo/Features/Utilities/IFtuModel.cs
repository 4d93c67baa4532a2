/*
 * Initialisable model that exposes variant key-value pairs, a lookup of a value by key, the
 * sign-in experience and an error state.
 */
using System.Collections.Generic;
using GarvaTo.Features.Player;
using Nokia.Music.Private.Types.FTU;

namespace GarvaTo.Features.Utilities
{
    public interface IFtuModel : IInitialisable
    {
        ErrorState ErrorState { get; }
        Dictionary<string, string> VariantList { get; }
        string Value(string key);
        SigninExperienceEnum SignInExperience { get; }
    }
}
