namespace Nokia.Media.MusicClient.ViewModels.Debugging
{
    /// <summary>
    /// The debug menu's view model.
    /// </summary>
    public class DebugViewModel : MusicViewModelBase
    {
    }
}
