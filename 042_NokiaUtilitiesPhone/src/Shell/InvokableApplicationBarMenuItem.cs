namespace Nokia.Utilities.Phone.Shell
{
    using Microsoft.Phone.Shell;

    /// <summary>
    /// An application bar menu item that view models build in code (text, enabled state, Click handler).
    /// </summary>
    public class InvokableApplicationBarMenuItem : ApplicationBarMenuItem
    {
        public InvokableApplicationBarMenuItem(string text)
            : base(text)
        {
        }
    }
}
