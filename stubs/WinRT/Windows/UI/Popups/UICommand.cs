// Stand-in for Windows.UI.Popups.UICommand (Windows Runtime).
namespace Windows.UI.Popups
{
    public sealed class UICommand : IUICommand
    {
        public UICommand()
        {
        }

        public UICommand(string label)
        {
            this.Label = label;
        }

        public UICommand(string label, UICommandInvokedHandler action)
        {
            this.Label = label;
            this.Invoked = action;
        }

        public string Label { get; set; }

        public UICommandInvokedHandler Invoked { get; set; }

        public object Id { get; set; }
    }
}
