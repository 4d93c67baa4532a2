// Stand-in for Windows.UI.Popups.IUICommand (Windows Runtime).
namespace Windows.UI.Popups
{
    public interface IUICommand
    {
        string Label { get; set; }
        UICommandInvokedHandler Invoked { get; set; }
        object Id { get; set; }
    }
}
