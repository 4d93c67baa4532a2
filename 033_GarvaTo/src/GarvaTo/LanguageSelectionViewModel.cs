using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.Preferences;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Player;
using GarvaTo.ViewModels;

namespace GarvaTo
{
    /// <summary>
    /// Screen for choosing content languages. Finishing the choice submits it, refreshes the player
    /// and then closes the view.
    /// </summary>
    public class LanguageSelectionViewModel : BaseViewModel
    {
        /// <summary>
        /// A model of the currently available languages
        /// </summary>
        readonly ILanguageSelectionModel _languages;
        bool _selectionSubmitted;

        /// <summary>
        /// View Model for the language selection.
        /// </summary>
        public LanguageSelectionViewModel(ILanguageSelectionModel languages)
        {
            _languages = languages;
            LanguageSelectionCompleteCommand = new AsyncCommand<IEnumerable<LanguageModel>>(OnLanguageSelectionCompleteAsync);
        }

        /// <summary>
        /// Gets the collection of all available languages.
        /// </summary>
        public IEnumerable<LanguageModel> AvailableLanguages
        {
            get { return _languages.TerritoryLanguages; }
        }

        /// <summary>
        /// Gets the name to report for analytics when this view is opened
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.LanguageSelection; }
        }

        private IPlayer PlayerModel
        {
            // The player is resolved on every access instead of being stored, so it is looked up
            // only when a selection is submitted.
            get { return Mvx.Resolve<IPlayer>(); }
        }

        /// <summary>
        /// Gets a command for indicating that the selection of languages by the user is complete.
        /// </summary>
        public IAsyncMusicCommand<IEnumerable<LanguageModel>> LanguageSelectionCompleteCommand { get; private set; }

        /// <summary>
        /// Sets UI clean state on incoming navigation
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            _selectionSubmitted = false;
            // The base resume and the language loading run at the same time. The change
            // notification waits for both, so the bound list shows the loaded languages.
            await Task.WhenAll(
                base.ResumeHookAsync(suppressNavigation),
                _languages.InitialiseAsync());

            RaisePropertyChanged(() => AvailableLanguages);
        }

        /// <summary>
        /// When the selection has completed, close the view.
        /// </summary>
        private async Task OnLanguageSelectionCompleteAsync(IEnumerable<LanguageModel> languages)
        {
            // The selection is stored before the player refreshes, and the view closes only after
            // both finish. If either call throws, Close is never reached.
            await _languages.SubmitLanguageSelection(languages);
            await PlayerModel.ForceRefresh(false);
            _selectionSubmitted = true;
            Close(this);
        }

        /// <summary>
        /// Cleans up click handlers to restore clean state for incoming resumes
        /// </summary>
        public override async void PauseHook()
        {
            // The base pause runs first. Leaving the screen then submits every available language
            // as the user's selection, unless a selection was already submitted.
            base.PauseHook();
            if (_selectionSubmitted)
            {
                return;
            }

            // As user navigated back, take it as Confirm
            await OnLanguageSelectionCompleteAsync(AvailableLanguages);
        }
    }
}
