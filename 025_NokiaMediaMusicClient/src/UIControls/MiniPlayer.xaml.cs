/*
 * Only loads its XAML layout; no properties or logic are added here.
 */
namespace Nokia.Media.MusicClient.UIControls
{
    using System.Windows.Controls;

    public partial class MiniPlayer : UserControl
    {
        public MiniPlayer()
        {
            InitializeComponent();
        }
    }
}
