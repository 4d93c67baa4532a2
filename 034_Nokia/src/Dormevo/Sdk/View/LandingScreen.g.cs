// Generated part of the page (what the XAML build step writes): the named elements of LandingScreen.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.View
{
    partial class LandingScreen : global::Nokia.Dormevo.Sdk.View.DormevoPage
    {
        internal global::Windows.UI.Xaml.Controls.Grid RootGrid;
        internal global::Windows.UI.Xaml.Controls.TextBlock TitleLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock UserNameLabel;
        internal global::Windows.UI.Xaml.Controls.TextBox UserNameField;
        internal global::Windows.UI.Xaml.Controls.TextBlock PasswordLabel;
        internal global::Windows.UI.Xaml.Controls.PasswordBox PasswordField;
        internal global::Windows.UI.Xaml.Controls.TextBlock ErrorText;
        internal global::Windows.UI.Xaml.Controls.Button SignInButton;
        internal global::Windows.UI.Xaml.Controls.Button CancelButton;

        private bool _contentLoaded;

        /// <summary>InitializeComponent</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Nokia.Dormevo.Sdk/View/LandingScreen.xaml"));
            this.RootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("RootGrid");
            this.TitleLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("TitleLabel");
            this.UserNameLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("UserNameLabel");
            this.UserNameField = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("UserNameField");
            this.PasswordLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordField = (global::Windows.UI.Xaml.Controls.PasswordBox)this.FindName("PasswordField");
            this.ErrorText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ErrorText");
            this.SignInButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SignInButton");
            this.CancelButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CancelButton");
        }
    }
}

#pragma warning restore 1591
