namespace Nokia.Media.MusicClient.Pages.NotificationInbox {
    
    
    /// <summary>
    /// Inbox
    /// </summary>
    public partial class Inbox : Nokia.Media.MusicClient.Pages.NotificationInbox.InboxCore {
        
        internal Nokia.Media.MusicClient.Pages.NotificationInbox.InboxCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot InboxPivot;
        
        internal Microsoft.Phone.Controls.PivotItem MessagesPivotItem;
        
        internal System.Windows.Controls.TextBlock MessagesLoading;
        
        internal System.Windows.Controls.ItemsControl MessagesList;
        
        internal System.Windows.Controls.Button NotificationSettingsButton;
        
        internal Microsoft.Phone.Controls.PivotItem FavouritesPivotItem;
        
        internal System.Windows.Controls.TextBlock FavouritesLoading;
        
        internal System.Windows.Controls.ItemsControl FavouriteGroupsList;
        
        internal System.Windows.Controls.Button AddFavouriteButton;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/NotificationInbox/Inbox.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.NotificationInbox.InboxCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.InboxPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("InboxPivot")));
            this.MessagesPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("MessagesPivotItem")));
            this.MessagesLoading = ((System.Windows.Controls.TextBlock)(this.FindName("MessagesLoading")));
            this.MessagesList = ((System.Windows.Controls.ItemsControl)(this.FindName("MessagesList")));
            this.NotificationSettingsButton = ((System.Windows.Controls.Button)(this.FindName("NotificationSettingsButton")));
            this.FavouritesPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("FavouritesPivotItem")));
            this.FavouritesLoading = ((System.Windows.Controls.TextBlock)(this.FindName("FavouritesLoading")));
            this.FavouriteGroupsList = ((System.Windows.Controls.ItemsControl)(this.FindName("FavouriteGroupsList")));
            this.AddFavouriteButton = ((System.Windows.Controls.Button)(this.FindName("AddFavouriteButton")));
        }
    }
}
