/*
 * User control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Nokia.Media.MusicClient.UIControls
{
    public partial class AccountStatus : UserControl
    {
        public AccountStatus()
        {
            InitializeComponent();
        }
    }
}
