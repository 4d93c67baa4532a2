namespace Nokia.Entertainment.Music.Client.Views.Startup
{
    using Nokia.Entertainment.Music.Client.ViewModels.FTU;

    /// <summary>
    /// Fixes the generic page base to the first-time-use view model, giving XAML a non-generic
    /// root class to derive from.
    /// </summary>
    internal abstract class FtuViewTypeDef : MusicPageBase<FtuViewModel>
    {
    }
}
