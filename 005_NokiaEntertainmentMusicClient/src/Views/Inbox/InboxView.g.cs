// Generated part of Views/Inbox/InboxView.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Inbox
{
    partial class InboxView : global::Nokia.Entertainment.Music.Client.Views.Inbox.InboxViewTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.Image BackgroundImage;
        internal global::Windows.UI.Xaml.Controls.GridView InboxGridView;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Inbox/InboxView.xaml"));
            BackgroundImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("BackgroundImage");
            InboxGridView = (global::Windows.UI.Xaml.Controls.GridView)this.FindName("InboxGridView");
        }
    }
}
