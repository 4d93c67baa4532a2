/*
 * Initialisable model that lists the territory's languages and submits a selection of them
 * asynchronously.
 */
using Nokia.Music.Features.Utilities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Preferences
{
    public interface ILanguageSelectionModel : IInitialisable
    {
        IEnumerable<LanguageModel> TerritoryLanguages { get; }
        Task SubmitLanguageSelection(IEnumerable<LanguageModel> selections);
    }
}
