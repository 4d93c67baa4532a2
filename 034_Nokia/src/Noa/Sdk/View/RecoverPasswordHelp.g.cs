// Generated part of the page (what the XAML build step writes): the named elements of RecoverPasswordHelp.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class RecoverPasswordHelp : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid gridRecoverPasswordHelp;
        internal global::System.Windows.Controls.TextBlock RecoverPasswordHelpHeader;
        internal global::System.Windows.Controls.TextBlock RecoverPasswordDialog;
        internal global::System.Windows.Controls.RadioButton rdoEmail;
        internal global::System.Windows.Controls.RadioButton rdoMessage;
        internal global::System.Windows.Controls.Button CancelButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/RecoverPasswordHelp.xaml", System.UriKind.Relative));
            this.gridRecoverPasswordHelp = (global::System.Windows.Controls.Grid)this.FindName("gridRecoverPasswordHelp");
            this.RecoverPasswordHelpHeader = (global::System.Windows.Controls.TextBlock)this.FindName("RecoverPasswordHelpHeader");
            this.RecoverPasswordDialog = (global::System.Windows.Controls.TextBlock)this.FindName("RecoverPasswordDialog");
            this.rdoEmail = (global::System.Windows.Controls.RadioButton)this.FindName("rdoEmail");
            this.rdoMessage = (global::System.Windows.Controls.RadioButton)this.FindName("rdoMessage");
            this.CancelButton = (global::System.Windows.Controls.Button)this.FindName("CancelButton");
        }
    }
}

#pragma warning restore 1591
