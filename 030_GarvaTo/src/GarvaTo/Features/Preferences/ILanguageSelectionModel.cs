/*
 * Initialisable model that exposes a territory's languages and submits the user's selection of
 * them asynchronously.
 */
using GarvaTo.Features.Utilities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features.Preferences
{
    public interface ILanguageSelectionModel : IInitialisable
    {
        IEnumerable<LanguageModel> TerritoryLanguages { get; }
        Task SubmitLanguageSelection(IEnumerable<LanguageModel> selections);
    }
}
