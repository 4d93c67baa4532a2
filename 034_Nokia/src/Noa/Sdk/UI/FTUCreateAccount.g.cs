// Generated part of the page (what the XAML build step writes): the named elements of FTUCreateAccount.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.UI
{
    partial class FTUCreateAccount : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock ThankyouTitle;
        internal global::System.Windows.Controls.TextBlock NokiaAccountTitle;
        internal global::System.Windows.Controls.StackPanel TextBoxPanel;
        internal global::System.Windows.Controls.TextBox email;
        internal global::System.Windows.Controls.TextBox Passwordtext;
        internal global::System.Windows.Controls.PasswordBox password;
        internal global::System.Windows.Controls.CheckBox passwordCheckBox;
        internal global::System.Windows.Controls.Grid SMCGridImplicit;
        internal global::System.Windows.Controls.RichTextBox RichText;
        internal global::System.Windows.Documents.Run NokiaWillSendMe;
        internal global::System.Windows.Documents.Run TipsLink1;
        internal global::System.Windows.Documents.Run ViaEmail1;
        internal global::System.Windows.Controls.Grid SMCGridExplicit;
        internal global::System.Windows.Controls.CheckBox SmcCheckBox;
        internal global::System.Windows.Controls.RichTextBox RichText2;
        internal global::System.Windows.Documents.Run PleaseSendMe;
        internal global::System.Windows.Documents.Run TipsLink2;
        internal global::System.Windows.Documents.Run ViaEmail2;
        internal global::System.Windows.Controls.Canvas buttonCanvas;
        internal global::System.Windows.Controls.Button LaterButton;
        internal global::System.Windows.Controls.Button SignInButton;
        internal global::System.Windows.Controls.Canvas overlayCanvas;
        internal global::System.Windows.Controls.TextBlock PleaseWait;
        internal global::System.Windows.Controls.ProgressBar RegistrationProgressBar;
        internal global::System.Windows.Controls.Canvas overlayExitCanvas;
        internal global::System.Windows.Controls.Grid TipsGrid;
        internal global::System.Windows.Controls.StackPanel TipsAndOffersGridMyNokia;
        internal global::System.Windows.Controls.TextBlock NonMyNokia;
        internal global::System.Windows.Controls.TextBlock textBox1;
        internal global::System.Windows.Controls.Canvas buttonCanvas3;
        internal global::System.Windows.Controls.Button backButton2;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/UI/FTUCreateAccount.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.ThankyouTitle = (global::System.Windows.Controls.TextBlock)this.FindName("ThankyouTitle");
            this.NokiaAccountTitle = (global::System.Windows.Controls.TextBlock)this.FindName("NokiaAccountTitle");
            this.TextBoxPanel = (global::System.Windows.Controls.StackPanel)this.FindName("TextBoxPanel");
            this.email = (global::System.Windows.Controls.TextBox)this.FindName("email");
            this.Passwordtext = (global::System.Windows.Controls.TextBox)this.FindName("Passwordtext");
            this.password = (global::System.Windows.Controls.PasswordBox)this.FindName("password");
            this.passwordCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("passwordCheckBox");
            this.SMCGridImplicit = (global::System.Windows.Controls.Grid)this.FindName("SMCGridImplicit");
            this.RichText = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText");
            this.NokiaWillSendMe = (global::System.Windows.Documents.Run)this.FindName("NokiaWillSendMe");
            this.TipsLink1 = (global::System.Windows.Documents.Run)this.FindName("TipsLink1");
            this.ViaEmail1 = (global::System.Windows.Documents.Run)this.FindName("ViaEmail1");
            this.SMCGridExplicit = (global::System.Windows.Controls.Grid)this.FindName("SMCGridExplicit");
            this.SmcCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("SmcCheckBox");
            this.RichText2 = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText2");
            this.PleaseSendMe = (global::System.Windows.Documents.Run)this.FindName("PleaseSendMe");
            this.TipsLink2 = (global::System.Windows.Documents.Run)this.FindName("TipsLink2");
            this.ViaEmail2 = (global::System.Windows.Documents.Run)this.FindName("ViaEmail2");
            this.buttonCanvas = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas");
            this.LaterButton = (global::System.Windows.Controls.Button)this.FindName("LaterButton");
            this.SignInButton = (global::System.Windows.Controls.Button)this.FindName("SignInButton");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
            this.PleaseWait = (global::System.Windows.Controls.TextBlock)this.FindName("PleaseWait");
            this.RegistrationProgressBar = (global::System.Windows.Controls.ProgressBar)this.FindName("RegistrationProgressBar");
            this.overlayExitCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayExitCanvas");
            this.TipsGrid = (global::System.Windows.Controls.Grid)this.FindName("TipsGrid");
            this.TipsAndOffersGridMyNokia = (global::System.Windows.Controls.StackPanel)this.FindName("TipsAndOffersGridMyNokia");
            this.NonMyNokia = (global::System.Windows.Controls.TextBlock)this.FindName("NonMyNokia");
            this.textBox1 = (global::System.Windows.Controls.TextBlock)this.FindName("textBox1");
            this.buttonCanvas3 = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas3");
            this.backButton2 = (global::System.Windows.Controls.Button)this.FindName("backButton2");
        }
    }
}

#pragma warning restore 1591
