namespace Nokia.Entertainment.Music.Client.Views.Inbox
{
    using Nokia.Entertainment.Music.Client.ViewModels.Inbox;

    /// <summary>
    /// Fixes the generic page base to the inbox view model, giving XAML a non-generic root class
    /// to derive from.
    /// </summary>
    internal abstract class InboxViewTypeDef : MusicPageBase<InboxViewModel>
    {
    }
}
