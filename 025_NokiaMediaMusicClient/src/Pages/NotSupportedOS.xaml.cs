/*
 * Code-behind for a phone page that adds no behaviour of its own beyond loading its markup.
 */
namespace Nokia.Media.MusicClient.Pages
{
    using Microsoft.Phone.Controls;
    using System.Windows;
    using System.Windows.Controls;

    public partial class NotSupportedOS : PhoneApplicationPage
    {
        public NotSupportedOS()
        {
            // Loads the page's XAML markup; without this call the page's layout is not loaded.
            this.InitializeComponent();
        }
    }
}
