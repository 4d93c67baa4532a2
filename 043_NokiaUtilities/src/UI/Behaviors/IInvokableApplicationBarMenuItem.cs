namespace Nokia.Utilities.UI.Behaviors
{
    using Microsoft.Phone.Shell;
    using System.Windows.Automation.Provider;

    /// <summary>
    /// Simple extension of IApplicationBarMenuItem and IInvokeProvider
    /// </summary>
    public interface IInvokableApplicationBarMenuItem : IApplicationBarMenuItem, IInvokeProvider
    {
        /// <summary>
        /// The object that performs the invoke for this menu item.
        /// </summary>
        IInvokeProvider Controller { get; set; }
    }
}
