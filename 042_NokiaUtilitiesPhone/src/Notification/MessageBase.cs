namespace Nokia.Utilities.Phone.Notification
{
    using Coding4Fun.Toolkit.Controls;

    /// <summary>
    /// Base of the app's in-page messages: shown over the page until the user taps it (Ok) or presses Back.
    /// Subclasses give it its style and text.
    /// </summary>
    public abstract class MessageBase : PopUp<string, PopUpResult>
    {
    }
}
