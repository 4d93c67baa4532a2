/*
 * Code-behind for the About page, whose constructor only builds the layout declared in the page's
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Pages
{
    public partial class About
    {
        public About()
        {
            InitializeComponent();
        }
    }
}
