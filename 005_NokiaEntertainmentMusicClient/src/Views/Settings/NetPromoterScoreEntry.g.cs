// Generated part of Views/Settings/NetPromoterScoreEntry.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    partial class NetPromoterScoreEntry : global::Windows.UI.Xaml.Controls.SettingsFlyout
    {
        internal global::Windows.UI.Xaml.Controls.TextBlock RatingLabel;
        internal global::Windows.UI.Xaml.Controls.Slider RatingSlider;
        internal global::Windows.UI.Xaml.Controls.TextBlock CommentsLabel;
        internal global::Windows.UI.Xaml.Controls.TextBox CommentsBox;
        internal global::Windows.UI.Xaml.Controls.CheckBox EmailContactCheckBox;
        internal global::Windows.UI.Xaml.Controls.TextBox EmailAddressBox;
        internal global::Windows.UI.Xaml.Controls.Button SubmitButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Settings/NetPromoterScoreEntry.xaml"));
            RatingLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("RatingLabel");
            RatingSlider = (global::Windows.UI.Xaml.Controls.Slider)this.FindName("RatingSlider");
            CommentsLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("CommentsLabel");
            CommentsBox = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("CommentsBox");
            EmailContactCheckBox = (global::Windows.UI.Xaml.Controls.CheckBox)this.FindName("EmailContactCheckBox");
            EmailAddressBox = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("EmailAddressBox");
            SubmitButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SubmitButton");
        }
    }
}
