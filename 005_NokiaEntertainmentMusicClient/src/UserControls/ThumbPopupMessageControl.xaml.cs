/*
 * Shows the thumbs popup message, with its XAML bound to the ThumbsControlViewModel returned by
 * Kernel_ThumbsControlViewModel.Get(). The constructor sets the DataContext once, after
 * InitializeComponent, and the lifecycle overrides do nothing.
 */
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.Thumbs;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    internal sealed partial class ThumbPopupMessageControl : MusicUserControl
    {
        public ThumbPopupMessageControl()
        {
            InitializeComponent();
            DataContext = ViewModel;
        }

        private ThumbsControlViewModel ViewModel
        {
            get { return Kernel_ThumbsControlViewModel.Get(); }
        }

        protected override void AttachEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }

        protected override void LoadedControl()
        {
        }
    }
}
