namespace Nokia.Media.MusicClient.UIControls
{
    using Microsoft.Phone.Controls;
    using Nokia.Media.MusicClient.UIControls.Transitions;
    using Nokia.Utilities.UI.Localisation;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Data;

    public class EnhancedContextMenu : ContextMenu
    {
        public EnhancedContextMenu() 
        {
            // Zoom is turned off when the layout flows right to left.
            this.IsZoomEnabled = new FlowDirectionHelper().FlowDirection != FlowDirection.RightToLeft;

            // if not in Design tool,  move out of the way of the control it is being attached to
            if(!DesignerProperties.IsInDesignTool)
                this.VerticalOffset = 1;
        }

        protected override void OnClosed(System.Windows.RoutedEventArgs e)
        {
            base.OnClosed(e);
            this.Update(false);
        }

        protected override void OnOpened(System.Windows.RoutedEventArgs e)
        {
            // Once open, the offset applied in the constructor is removed.
            this.VerticalOffset = 0;
            // Fixes the data context issue where a child control inside the data template expects the parent datacontext
            // Activity control inside the MusicThumbUserControl depends on Track datacontext
            this.SetBinding(FrameworkElement.DataContextProperty, new Binding("DataContext") { Source = this.Owner });

            // The binding is set before base.OnOpened, so items already see the owner's data when
            // the menu shows.
            base.OnOpened(e);
            this.Update(true);
        }

        private void Update(bool isOpen)
        {
            // If the root frame's content is not an AnimatedBasePage, no dialog state is recorded.
            AnimatedBasePage page = ((App)Application.Current).RootFrame.Content as AnimatedBasePage;
            if (page != null)
            {
                page.IsDialogOpen = isOpen;
                // OpenDialog holds this menu only while it is open; closing clears it.
                page.OpenDialog = isOpen ? this : null;
            }
        }
    }
}
