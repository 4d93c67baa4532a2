// Generated part of Views/Startup/FtuView.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Startup
{
    partial class FtuView : global::Nokia.Entertainment.Music.Client.Views.Startup.FtuViewTypeDef
    {
        internal global::Windows.UI.Xaml.Controls.TextBlock Heading;
        internal global::Windows.UI.Xaml.Controls.TextBlock WelcomeBody;
        internal global::Windows.UI.Xaml.Controls.TextBlock LegalBody;
        internal global::Windows.UI.Xaml.Controls.CheckBox PersonaliseCheckBox;
        internal global::Windows.UI.Xaml.Controls.CheckBox LocationCheckBox;
        internal global::Windows.UI.Xaml.Controls.Button AgreeButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Startup/FtuView.xaml"));
            Heading = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("Heading");
            WelcomeBody = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("WelcomeBody");
            LegalBody = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LegalBody");
            PersonaliseCheckBox = (global::Windows.UI.Xaml.Controls.CheckBox)this.FindName("PersonaliseCheckBox");
            LocationCheckBox = (global::Windows.UI.Xaml.Controls.CheckBox)this.FindName("LocationCheckBox");
            AgreeButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("AgreeButton");
        }
    }
}
