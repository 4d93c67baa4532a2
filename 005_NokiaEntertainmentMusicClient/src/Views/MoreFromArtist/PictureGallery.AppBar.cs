namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    using System.Windows.Input;
    using Windows.UI.Xaml;

    /// <summary>
    /// The gallery's app bar (its buttons' DataContext is the app-wide app bar view model): save the picture
    /// chosen in the filmstrip, or make it the lock screen, through the gallery view model's commands.
    /// </summary>
    internal sealed partial class PictureGallery
    {
        private void OnSaveImageClick(object sender, RoutedEventArgs e)
        {
            Run(ViewModel.SaveCommand);
        }

        private void OnLockScreenClick(object sender, RoutedEventArgs e)
        {
            Run(ViewModel.SetAsLockScreen);
        }

        private static void Run(ICommand command)
        {
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
