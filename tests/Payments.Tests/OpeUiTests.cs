using System;
using System.Collections.Generic;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Nokia.OPE.OpeLib;
using Nokia.OPE.OpeUI;
using Nokia.OPE.OpeUI.General;
using Nokia.OPE.OpeUI.ViewModels;
using Nokia.Payments.Deprecated.Provider;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Phone.Notification;
using PaymentService;
using Xunit;
using PaymentStatus = Nokia.Payments.Deprecated.Provider.PaymentStatus;

namespace Payments.Tests
{
    /// <summary>
    /// Part 036 (operator payment UI): the phone app's purchase through the card checkout, against the
    /// stand-in that refuses payment.
    /// </summary>
    [Collection("payment service")]
    public sealed class OpeUiTests
    {
        private readonly PaymentServiceFixture _service;

        public OpeUiTests(PaymentServiceFixture service)
        {
            this._service = service;
        }

        [Fact]
        public void RefusedCardPaymentIsShownAndReportedAsFailed()
        {
            if (PhoneApplicationService.Current == null)
            {
                new PhoneApplicationService();
            }

            this._service.Host.Accounts.Get("ui-buyer").Cards.Add(new StoredCard
            {
                Id = "card-ui", Type = "VISA", NickName = "my visa", Detail = "**** 1111",
                ExpirationDate = new DateTime(DateTime.UtcNow.Year + 2, 12, 31), UserPreferred = true, CscLength = 3
            });
            var navigation = new RecordingNavigation();
            var opeUi = new OpeUI(new Ope(new TestSsoFactory("ui-buyer"), new TestOpeSettings()), navigation, new RecordingMessageBox(), null, null);
            PaymentResponse reported = null;
            opeUi.StatusChanged += r => reported = r;
            var product = new ProductInfo { Title = "Premium", PaymentProductId = "premium-monthly", Price = 4.99, CurrencyCode = "USD", PriceIncludesTax = true, IsSubscription = true };

            opeUi.Process(product, null);
            UiThread.RunUntil(() => navigation.Pages.Count > 0);
            Assert.Equal("/Nokia.OPE.OpeUI;component/Views/CheckoutView.xaml", navigation.Pages[0]);

            var checkout = new CheckoutViewModel { ProductInfo = product, CurrentState = State.Loading };
            checkout.SetupCommands();
            checkout.NavigatedTo();
            UiThread.RunUntil(() => checkout.CurrentState != State.Loading);
            Assert.Equal("card-ui", checkout.SelectedInstrument.Id);
            Assert.True(checkout.SelectedInstrument.AuthorizationRequiresCSC);

            checkout.SelectedInstrument.CSC = "123";
            checkout.PurchaseCommand.Execute(null);
            UiThread.RunUntil(() => checkout.CurrentState == State.FullscreenNonTransientError);
            Assert.Equal(PurchaseRoutes.RefusedTitle, checkout.ErrorTitle);

            checkout.CloseCommand.Execute(null);
            UiThread.RunUntil(() => reported != null);
            Assert.Equal(PaymentStatus.Failed, reported.Status);
            Assert.Equal("premium-monthly", reported.PaymentProductId);
        }

        private sealed class RecordingNavigation : INavigationModel
        {
            public readonly List<string> Pages = new List<string>();

            public event EventHandler<NavigationEventArgs> Navigated;

            public bool CanGoBack { get { return true; } }

            public string CurrentPage { get { return this.Pages.Count == 0 ? null : this.Pages[this.Pages.Count - 1]; } }

            public string MostRecentPage { get { return this.CurrentPage; } }

            public void GoBack(bool useTransition = true)
            {
                this.Pages.Add("back");
            }

            public void NavigateTo(string page, params object[] args)
            {
                this.Pages.Add(page);
            }

            public void NavigateToAndReplace(string page, params object[] args)
            {
                this.Pages.Add(page);
            }

            public void NavigateToDeepLink(Uri deepLink)
            {
                this.Pages.Add(deepLink.ToString());
            }

            public void OnNavigatedDoOnce(Action action)
            {
            }

            public void RemoveBackEntry()
            {
            }

            public void RemoveBackEntryUntil(string page, string fallbackPage)
            {
            }
        }

        private sealed class RecordingMessageBox : IMessageBox
        {
            public readonly List<string> Shown = new List<string>();

            public void BeginShow(string title, string message, IEnumerable<string> buttons, int focusButtonIndex, AsyncCallback callback, object state = null)
            {
                this.Shown.Add(title);
            }

            public void BeginShow(string title, string message, IEnumerable<string> buttons = null)
            {
                this.Shown.Add(title);
            }

            public int? EndShow(IAsyncResult asyncResult)
            {
                return null;
            }

            public System.Windows.MessageBoxResult Show(string title, string message, System.Windows.MessageBoxButton button)
            {
                this.Shown.Add(title);
                return System.Windows.MessageBoxResult.OK;
            }

            public void Show(string title, string message, System.Windows.MessageBoxButton button, Action<System.Windows.MessageBoxResult> callback)
            {
                this.Shown.Add(title);
            }
        }
    }
}
