namespace Nokia.Utilities.Phone.Shell
{
    using System;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// An application bar button that pages build in code (icon, text, enabled state, Click handler).
    /// </summary>
    public class InvokableApplicationBarButton : ApplicationBarIconButton
    {
        public InvokableApplicationBarButton(Uri iconUri)
            : base(iconUri)
        {
        }
    }
}
