/*
 * Binds the radio creation page to the artist radio view model, which is both the base class's
 * generic argument and this override's return type.
 */
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.ViewModels.Radio;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Windows.System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Phone.Shell;
using Newtonsoft.Json.Linq;

namespace Nokia.Media.MusicClient.Pages.Radio
{
    [CoverageExcludeAttribute]
    public class RadioCreateCore : MusicPageBase<ArtistRadioViewModel>
    {
        /// <summary>
        /// Hands back the locator's artist radio view model, the same type the page's base class is
        /// built on.
        /// </summary>
        protected override ArtistRadioViewModel GetViewModel()
        {
            return ViewModelLocator.ArtistRadioViewModel;
        }
    }
}
