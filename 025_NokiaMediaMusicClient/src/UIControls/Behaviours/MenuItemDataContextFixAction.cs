namespace Nokia.Media.MusicClient.UIControls.Behaviours
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interactivity;
    using Microsoft.Phone.Controls;

    /// <summary>
    /// An action to add to a menu item inside a context menu. The context menus issue their data context
    /// changed events for the menu items before they are assigned to the control that will use them.
    /// This action invokes its command with the data context of the control that owns the context menu instead.
    /// </summary>
    public class MenuItemDataContextFixAction : TriggerAction<MenuItem>
    {
        /// <summary>
        /// The command that will be invoked on the data context of the control when this action is invoked
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(MenuItemDataContextFixAction), null);

        /// <summary>
        /// Gets or sets the command that will be invoked on the data context of the control when this action is invoked
        /// </summary>
        public ICommand Command
        {
            get { return GetValue(CommandProperty) as ICommand; }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="parameter">The parameter to the action. If the action does not require a parameter, the parameter may be set to a null reference.</param>
        protected override void Invoke(object parameter)
        {
            // The menu item's own DataContext is not used; by the time the item is clicked, the
            // owner of the menu holds the data the command needs.
            MenuItem menuItem = AssociatedObject;
            var menu = menuItem.Parent as ContextMenu;
            var control = menu.Owner as System.Windows.Controls.Control;
            // The command is skipped when none is set or the menu's owner is not a Control. The
            // trigger's parameter is never used.
            if (Command != null && control != null)
            {
                this.Command.Execute(control.DataContext);
            }
        }
    }
}
