using System.Windows;
using Microsoft.Phone.Controls;
using Nokia.Music;
using Nokia.Media.MusicClient.Pages.Debugging;
using System.Windows.Controls;

namespace Nokia.Media.MusicClient.Pages.Debugging
{
    public partial class DebugMenuPage
    {
        /// <summary>
        /// Page markup derives from DebugMenuPageCore; this partial only loads the XAML.
        /// </summary>
        public DebugMenuPage()
        {
            InitializeComponent();
        }
    }
}
