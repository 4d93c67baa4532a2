using System.Windows;
using System.Windows.Controls;

namespace Nokia.OPE.OpeUI.UIControls
{
    /// <summary>
    /// Footer UI Control
    /// </summary>
    public partial class Footer : UserControl
    {
        /// <summary>
        /// Privacy Url Dependency Property
        /// </summary>
        internal static readonly DependencyProperty PrivacyUrlProperty = DependencyProperty.Register("PrivacyUrl", typeof(string), typeof(Footer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Support Url Dependency Property
        /// </summary>
        internal static readonly DependencyProperty SupportUrlProperty = DependencyProperty.Register("SupportUrl", typeof(string), typeof(Footer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Terms Url Dependency Property
        /// </summary>
        internal static readonly DependencyProperty TermsUrlProperty = DependencyProperty.Register("TermsUrl", typeof(string), typeof(Footer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// User Name Dependency Property
        /// </summary>
        internal static readonly DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(Footer), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Contructor
        /// </summary>
        public Footer()
        {
            // Loads Footer.xaml and connects named elements such as ControlRoot, so it must run
            // before they are used.
            InitializeComponent();
        }

        /// <summary>
        /// Url to Privacy
        /// </summary>
        public string PrivacyUrl
        {
            // Returns string.Empty rather than null until a value is set, because of the
            // registered default.
            get { return (string)GetValue(PrivacyUrlProperty); }
            // Bindings set PrivacyUrlProperty directly and bypass this setter, so logic added here
            // would not run for bound values. The registered name "PrivacyUrl" must keep matching
            // this property name.
            set { SetValue(PrivacyUrlProperty, value); }
        }

        /// <summary>
        /// Url to Support
        /// </summary>
        public string SupportUrl
        {
            get { return (string)GetValue(SupportUrlProperty); }
            set { SetValue(SupportUrlProperty, value); }
        }

        /// <summary>
        /// Url to Terms
        /// </summary>
        public string TermsUrl
        {
            get { return (string)GetValue(TermsUrlProperty); }
            set { SetValue(TermsUrlProperty, value); }
        }

        /// <summary>
        /// User Name
        /// </summary>
        public string UserName
        {
            get { return (string)GetValue(UserNameProperty); }
            // As with PrivacyUrl, bound values skip this setter.
            set { SetValue(UserNameProperty, value); }
        }
    }
}
