using System.ComponentModel;
using Nokia.Entertainment.Music.Client.DependencyInjection;

namespace Nokia.Entertainment.Music.Client.Views.Player
{
    /// <summary>
    /// Constructor of <see cref="PlayerTransportControls"/> (missing from the first commit): loads
    /// the XAML, takes the kernel's player view model (whose commands the buttons bind to and whose
    /// player the seek slider drives), follows the player's PlayState for the focus moves, and
    /// focuses Play once it is loaded.
    /// </summary>
    internal sealed partial class PlayerTransportControls
    {
        public PlayerTransportControls()
        {
            InitializeComponent();
            _playerViewModel = Kernel_PlayerViewModel.Get();
            DataContext = _playerViewModel;

            var player = _playerViewModel.Player as INotifyPropertyChanged;
            if (player != null)
            {
                player.PropertyChanged += OnPropertyChanged;
            }

            Play.Loaded += PlayLoaded;
        }
    }
}
