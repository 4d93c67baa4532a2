// Generated part of UserControls/PaymentControl.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class PaymentControl : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.Controls.Primitives.Popup PaymentPopup;
        internal global::Windows.UI.Xaml.Controls.StackPanel PaymentPanel;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/PaymentControl.xaml"));
            PaymentPopup = (global::Windows.UI.Xaml.Controls.Primitives.Popup)this.FindName("PaymentPopup");
            PaymentPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("PaymentPanel");
        }
    }
}
