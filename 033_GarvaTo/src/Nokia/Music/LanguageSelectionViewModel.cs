using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Commands;
using Nokia.Music.Features;
using Nokia.Music.Features.Preferences;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Utilities;
using Nokia.Music.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music
{
    /// <summary>
    /// Lets the user pick content languages for the territory; the choice is submitted on confirm,
    /// or when the page pauses before a choice has been submitted.
    /// </summary>
    public class LanguageSelectionViewModel
        : BaseViewModel
    {
        private readonly ILanguageSelectionModel _languages;
        private bool _selectionSubmitted;

        public LanguageSelectionViewModel(ILanguageSelectionModel languages)
        {
            _languages = languages;

            LanguageSelectionComplete = new AsyncCommand<IEnumerable<LanguageModel>>
                (OnLanguageSelectionCompleteAsync);
        }

        public IEnumerable<LanguageModel> AvailableLanguages
        {
            get { return _languages.TerritoryLanguages; }
        }

        public override NavigationPage NavigationPageName 
        { 
            get
            {
                return NavigationPage.LanguageSelectionView;
            }
        }

        public IAsyncMusicCommand<IEnumerable<LanguageModel>> LanguageSelectionComplete
        {
            get;
            private set;
        }

        public async override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            _selectionSubmitted = false;
            // Base resume and language loading run at the same time; the list is announced only
            // after both complete.
            await Task.WhenAll(
                base.ResumeHookAsync(suppressNavigation), 
                _languages.InitialiseAsync());

            RaisePropertyChanged(() => AvailableLanguages);
        }

        async private Task OnLanguageSelectionCompleteAsync(IEnumerable<LanguageModel> languages)
        {
            await _languages.SubmitLanguageSelection(languages);
            _selectionSubmitted = true;
            // Close runs only after submission finishes, so a failed submit leaves the page open.
            Close(this);
        }


        /// <summary>
        /// async void: failures in the save are not seen by the caller. Pausing submits the whole
        /// available list as the selection, then closes the page, unless a selection was already submitted.
        /// </summary>
        async public override void PauseHook()
        {
            base.PauseHook();
            if (_selectionSubmitted)
            {
                return;
            }

            await OnLanguageSelectionCompleteAsync(AvailableLanguages);
        }
    }
}
