/*
 * Code-behind for the unsupported device page. It only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Nokia.Media.MusicClient.Pages
{
    public partial class NotSupportedNokiaDevice : PhoneApplicationPage
    {
        // Constructor
        public NotSupportedNokiaDevice()
        {
            InitializeComponent();
        }
    }
}
