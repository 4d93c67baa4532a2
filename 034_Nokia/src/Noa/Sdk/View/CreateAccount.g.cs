// Generated part of the page (what the XAML build step writes): the named elements of CreateAccount.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class CreateAccount : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock TitleLabel;
        internal global::System.Windows.Controls.TextBlock CreateAccountLabel;
        internal global::System.Windows.Controls.StackPanel TextBoxPanel;
        internal global::System.Windows.Controls.TextBlock EmailLabel;
        internal global::System.Windows.Controls.TextBox Email;
        internal global::System.Windows.Controls.TextBlock PasswordLabel;
        internal global::System.Windows.Controls.TextBox PasswordTextBox;
        internal global::System.Windows.Controls.PasswordBox PasswordMaskedBox;
        internal global::System.Windows.Controls.TextBox PasswordHintBox;
        internal global::System.Windows.Controls.CheckBox ShowPasswordCheckBox;
        internal global::System.Windows.Controls.TextBlock DOBLabel;
        internal global::System.Windows.Controls.TextBlock WhyLabel;
        internal global::Microsoft.Phone.Controls.NoA.DatePicker DOBPicker;
        internal global::System.Windows.Controls.Grid SMCAndContextGrid;
        internal global::System.Windows.Controls.Grid SMCGridImplicit;
        internal global::System.Windows.Controls.RichTextBox RichText;
        internal global::System.Windows.Documents.Run NokiaWillSendMe;
        internal global::System.Windows.Documents.Run TipsLink1;
        internal global::System.Windows.Documents.Run NokiaWillSendMe1;
        internal global::System.Windows.Controls.Grid SMCGridExplicit;
        internal global::System.Windows.Controls.CheckBox SmcCheckBox;
        internal global::System.Windows.Controls.RichTextBox RichText2;
        internal global::System.Windows.Documents.Run PleaseSendMe;
        internal global::System.Windows.Documents.Run TipsLink2;
        internal global::System.Windows.Documents.Run PleaseSendMe1;
        internal global::System.Windows.Controls.StackPanel pnlConsent;
        internal global::System.Windows.Controls.RichTextBox RichText1;
        internal global::System.Windows.Documents.Paragraph ConsentTextPara;
        internal global::System.Windows.Documents.Run ConsentText;
        internal global::System.Windows.Documents.Run TosLink;
        internal global::System.Windows.Documents.Run ConsentText1;
        internal global::System.Windows.Controls.Canvas overlayExitCanvas;
        internal global::System.Windows.Controls.Grid TipsGrid;
        internal global::System.Windows.Controls.StackPanel TipsAndOffersGridMyNokia;
        internal global::System.Windows.Controls.TextBlock MyNokia;
        internal global::System.Windows.Controls.TextBlock tipsnoffersText;
        internal global::System.Windows.Controls.Canvas buttonCanvas2;
        internal global::System.Windows.Controls.Button CloseButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/CreateAccount.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.TitleLabel = (global::System.Windows.Controls.TextBlock)this.FindName("TitleLabel");
            this.CreateAccountLabel = (global::System.Windows.Controls.TextBlock)this.FindName("CreateAccountLabel");
            this.TextBoxPanel = (global::System.Windows.Controls.StackPanel)this.FindName("TextBoxPanel");
            this.EmailLabel = (global::System.Windows.Controls.TextBlock)this.FindName("EmailLabel");
            this.Email = (global::System.Windows.Controls.TextBox)this.FindName("Email");
            this.PasswordLabel = (global::System.Windows.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordTextBox = (global::System.Windows.Controls.TextBox)this.FindName("PasswordTextBox");
            this.PasswordMaskedBox = (global::System.Windows.Controls.PasswordBox)this.FindName("PasswordMaskedBox");
            this.PasswordHintBox = (global::System.Windows.Controls.TextBox)this.FindName("PasswordHintBox");
            this.ShowPasswordCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("ShowPasswordCheckBox");
            this.DOBLabel = (global::System.Windows.Controls.TextBlock)this.FindName("DOBLabel");
            this.WhyLabel = (global::System.Windows.Controls.TextBlock)this.FindName("WhyLabel");
            this.DOBPicker = (global::Microsoft.Phone.Controls.NoA.DatePicker)this.FindName("DOBPicker");
            this.SMCAndContextGrid = (global::System.Windows.Controls.Grid)this.FindName("SMCAndContextGrid");
            this.SMCGridImplicit = (global::System.Windows.Controls.Grid)this.FindName("SMCGridImplicit");
            this.RichText = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText");
            this.NokiaWillSendMe = (global::System.Windows.Documents.Run)this.FindName("NokiaWillSendMe");
            this.TipsLink1 = (global::System.Windows.Documents.Run)this.FindName("TipsLink1");
            this.NokiaWillSendMe1 = (global::System.Windows.Documents.Run)this.FindName("NokiaWillSendMe1");
            this.SMCGridExplicit = (global::System.Windows.Controls.Grid)this.FindName("SMCGridExplicit");
            this.SmcCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("SmcCheckBox");
            this.RichText2 = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText2");
            this.PleaseSendMe = (global::System.Windows.Documents.Run)this.FindName("PleaseSendMe");
            this.TipsLink2 = (global::System.Windows.Documents.Run)this.FindName("TipsLink2");
            this.PleaseSendMe1 = (global::System.Windows.Documents.Run)this.FindName("PleaseSendMe1");
            this.pnlConsent = (global::System.Windows.Controls.StackPanel)this.FindName("pnlConsent");
            this.RichText1 = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText1");
            this.ConsentTextPara = (global::System.Windows.Documents.Paragraph)this.FindName("ConsentTextPara");
            this.ConsentText = (global::System.Windows.Documents.Run)this.FindName("ConsentText");
            this.TosLink = (global::System.Windows.Documents.Run)this.FindName("TosLink");
            this.ConsentText1 = (global::System.Windows.Documents.Run)this.FindName("ConsentText1");
            this.overlayExitCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayExitCanvas");
            this.TipsGrid = (global::System.Windows.Controls.Grid)this.FindName("TipsGrid");
            this.TipsAndOffersGridMyNokia = (global::System.Windows.Controls.StackPanel)this.FindName("TipsAndOffersGridMyNokia");
            this.MyNokia = (global::System.Windows.Controls.TextBlock)this.FindName("MyNokia");
            this.tipsnoffersText = (global::System.Windows.Controls.TextBlock)this.FindName("tipsnoffersText");
            this.buttonCanvas2 = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas2");
            this.CloseButton = (global::System.Windows.Controls.Button)this.FindName("CloseButton");
        }
    }
}

#pragma warning restore 1591
