/*
 * Binds the radio artist search page to its view model through the base class's generic hook,
 * returning whatever instance the locator provides.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Media.MusicClient.DependencyInjection;

namespace Nokia.Media.MusicClient.Pages.Radio
{
    [CoverageExcludeAttribute]
    public class ArtistSearchCore : MusicPageBase<ArtistSearchViewModel>
    {
        /// <summary>
        /// The return type has to match the generic argument given to the base class.
        /// </summary>
        protected override ArtistSearchViewModel GetViewModel()
        {
            return ViewModelLocator.ArtistSearchViewModel;
        }
    }
}
