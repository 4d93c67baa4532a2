// Generated part of Views/Settings/NokiaMusicPlus.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    partial class NokiaMusicPlus : global::Windows.UI.Xaml.Controls.SettingsFlyout
    {
        internal global::Windows.UI.Xaml.Controls.TextBlock SubscriptionHeading;
        internal global::Windows.UI.Xaml.Controls.TextBlock SubscriptionType;
        internal global::Windows.UI.Xaml.Controls.TextBlock PriceAndPeriod;
        internal global::Windows.UI.Xaml.Controls.TextBlock FreeTrialPricePeriod;
        internal global::Windows.UI.Xaml.Controls.TextBlock PaymentDetails;
        internal global::Windows.UI.Xaml.Controls.Button StartFreeTrialButton;
        internal global::Windows.UI.Xaml.Controls.Button PurchaseSubscriptionButton;
        internal global::Windows.UI.Xaml.Controls.Button CancelSubscriptionButton;
        internal global::Windows.UI.Xaml.Controls.Button SignInButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Settings/NokiaMusicPlus.xaml"));
            SubscriptionHeading = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("SubscriptionHeading");
            SubscriptionType = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("SubscriptionType");
            PriceAndPeriod = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PriceAndPeriod");
            FreeTrialPricePeriod = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("FreeTrialPricePeriod");
            PaymentDetails = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PaymentDetails");
            StartFreeTrialButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("StartFreeTrialButton");
            PurchaseSubscriptionButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("PurchaseSubscriptionButton");
            CancelSubscriptionButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CancelSubscriptionButton");
            SignInButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SignInButton");
        }
    }
}
