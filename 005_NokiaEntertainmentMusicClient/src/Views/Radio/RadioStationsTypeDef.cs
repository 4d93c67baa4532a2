namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;

    /// <summary>
    /// Fixes the generic page base to the radio stations view model, giving XAML a non-generic
    /// root class to derive from.
    /// </summary>
    internal abstract class RadioStationsTypeDef : MusicPageBase<RadioStationsViewModel>
    {
    }
}
