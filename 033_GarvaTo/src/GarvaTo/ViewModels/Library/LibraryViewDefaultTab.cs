/*
 * Holds the library view's default tab type, which starts as the offline radio view model and can
 * be changed afterwards.
 */
using System;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.ViewModels.Library
{
    public class LibraryViewDefaultTab : ILibraryViewDefaultTab
    {
        public Type DefaultTab { get; set; }

        public LibraryViewDefaultTab()
        {
            this.DefaultTab = typeof (OfflineRadioViewModel);
        }
    }
}
