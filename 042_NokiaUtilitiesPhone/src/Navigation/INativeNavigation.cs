namespace Nokia.Utilities.Phone.Navigation
{
    /// <summary>
    /// The navigation model as the phone's own frame navigation (NavigationModel is both); the application's
    /// kernel hands it out under this name.
    /// </summary>
    public interface INativeNavigation
    {
    }
}
