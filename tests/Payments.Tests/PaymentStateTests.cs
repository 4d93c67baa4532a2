using System;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;
using Nokia.Payments;
using Nokia.Payments.PaymentService;
using Nokia.Payments.PaymentService.ServiceModels;
using Nokia.Payments.Products;
using Nokia.Payments.States;
using Subscription = Nokia.Payments.Products.Subscription;
using Xunit;

namespace Payments.Tests
{
    /// <summary>
    /// Part 037 (payment states) against the payment and music service stand-ins: the steps of a card purchase,
    /// their error paths, and the unpaid answers (music service: payment required; payment service: refused)
    /// ending in the payment failure step.
    /// </summary>
    [Collection("payment service")]
    public sealed class PaymentStateTests
    {
        private readonly PaymentServiceFixture _service;

        public PaymentStateTests(PaymentServiceFixture service)
        {
            this._service = service;
        }

        [Fact]
        public async Task RefusedSignInEndsThePurchaseWithoutAFailureStep()
        {
            var account = new TestPaymentAccount("signed-out-user", false, false);
            var model = new PaymentStateModel { PaymentStateFactory = this.NewFactory(account) };

            var product = await model.ExecuteAsync(NewSubscription());

            Assert.Equal(1, account.SignInCalls);
            Assert.Null(model.CurrentState);
            Assert.Null(product.ProductContentLinks);
        }

        [Fact]
        public async Task UnconfirmedPasswordAsksAgainAndCancelEnds()
        {
            var factory = this.NewFactory(new TestPaymentAccount("forgetful-user", true, false));
            factory.ProductForPurchase = NewSubscription();

            var next = await factory.Create<PaymentStateInitialise>().ExecuteAsync();

            var requirePassword = Assert.IsType<PaymentStateRequirePassword>(next);
            var waiting = requirePassword.ExecuteAsync();
            requirePassword.CancelCommand.Execute(null);
            Assert.Null(await waiting);
        }

        [Fact]
        public async Task UserWithoutCardsGetsCardEntryWithTheServiceRules()
        {
            var factory = this.NewFactory(new TestPaymentAccount("new-user", true, true));

            var rulesStep = Assert.IsType<PaymentStateValidationRulesInitialise>(await factory.Create<PaymentStateCardPurchase>().ExecuteAsync());
            Assert.False(rulesStep.UserHasExistingCards);
            var entry = Assert.IsType<PaymentStateAddCard>(await rulesStep.ExecuteAsync());

            Assert.True(entry.IsUSA);
            Assert.True(entry.IsAddressRequired);
            Assert.Contains(entry.States, s => s.Code == "CA");
            entry.CardNumber = "4111 1111 1111 1112";
            Assert.True(entry.CardNumberLuhnError);
            entry.CardNumber = "41111";
            Assert.True(entry.CardNumberLengthError);
            entry.CardNumber = "4111 1111 1111 1111";
            Assert.False(entry.CardNumberError);
            Assert.Equal("VISA", entry.CreditCard.CardType);
            entry.CardCsc = "12";
            Assert.True(entry.CardCscError);
            entry.AddressPostcode = "6270";
            entry.AddressPostcode = "62701";
            Assert.False(entry.AddressPostcodeError);
        }

        [Fact]
        public async Task CardTheServiceRefusesGoesBackToTheFormWithTheFieldMarked()
        {
            var factory = this.NewFactory(new TestPaymentAccount("typo-user", true, true));
            var adding = factory.Create<PaymentStateAddingCard>();
            adding.CreditCard = NewCard("4111111111111112");

            var form = Assert.IsType<PaymentStateAddCard>(await adding.ExecuteAsync());

            Assert.True(form.CardNumberError);
            Assert.False(form.CardHolderNameError);
        }

        [Fact]
        public async Task AddedCardIsListedAndTheUnpaidAuthorisationEndsInPaymentFailure()
        {
            var factory = this.NewFactory(new TestPaymentAccount("buyer", true, true));
            var subscription = NewSubscription();
            factory.ProductForPurchase = subscription;
            factory.AccountResponse = new PaymentAccountResponse(true, "buyer", "buyer");
            factory.OpeProductId = "premium-monthly";

            var list = await AddCardAsync(factory);
            var card = (CreditCard)list.Cards.Single();
            Assert.True(card.Default);
            Assert.Equal("**** 1111", card.CardNumber);

            var failed = Assert.IsType<PaymentStatePaymentFail>(await (await PayAsync(list)).ExecuteAsync());

            Assert.Equal(PaymentService.PurchaseRoutes.RefusedTitle, failed.ServiceErrorTitle);
            Assert.Equal(CallState.FAIL, subscription.PaymentResponse.Status);
        }

        [Fact]
        public async Task MarkingAnotherCardDefaultAsksForThatCardsSecurityCode()
        {
            var factory = this.NewFactory(new TestPaymentAccount("two-card-buyer", true, true));
            factory.ProductForPurchase = NewSubscription();
            await AddCardAsync(factory);
            var list = await AddCardAsync(factory);
            var choosing = list.ExecuteAsync();
            var first = list.SelectedCard;
            var other = list.Cards.Cast<CreditCard>().Single(c => c != first);
            list.CardCsc = "123";
            Assert.True(list.PrimaryCommand.CanExecute(null));

            first.Default = false;
            other.Default = true;

            Assert.Same(other, list.SelectedCard);
            Assert.False(list.PrimaryCommand.CanExecute(null));
            list.CardCsc = "456";
            Assert.True(list.PrimaryCommand.CanExecute(null));
            list.CancelCommand.Execute(null);
            Assert.Null(await choosing);
        }

        [Fact]
        public async Task AuthorisationOutsideASessionFailsWithoutCallingTheService()
        {
            var service = new OPEPaymentService(new TestPaymentSettings(this._service.Address), new TestDeviceInformation(), new TestMusicClientFactory("sessionless"));

            var response = await service.AuthorisePaymentAsync(NewCard("4111111111111111"), new TestProduct());

            Assert.Equal(CallState.FAIL, response.Status);
            Assert.Empty(this._service.Host.Accounts.Get("sessionless").Sessions);
        }

        [Fact]
        public async Task UnpaidMediaIsChargedForTheMusicServicesPaymentProductAndRefused()
        {
            var media = new Media("p202", true);
            var factory = this.NewListenerFactory(media);

            var preparing = Assert.IsType<PaymentStateInitialiseMediaPurchase>(await factory.Create<PaymentStateInitialise>().ExecuteAsync());
            var determining = Assert.IsType<PaymentStateMediaPurchaseDeterminePaymentMethod>(await preparing.ExecuteAsync());
            Assert.Equal(0.99, media.Price);
            Assert.IsType<PaymentStateCardPurchase>(await determining.ExecuteAsync());
            var failed = Assert.IsType<PaymentStatePaymentFail>(await (await PayAsync(await AddCardAsync(factory))).ExecuteAsync());

            Assert.Equal(PaymentService.PurchaseRoutes.RefusedTitle, failed.ServiceErrorTitle);
            Assert.Equal(CallState.FAIL, media.PaymentResponse.Status);
            Assert.Null(media.ProductContentLinks);
        }

        [Fact]
        public async Task MediaPaidThroughThePaymentServiceGetsTheDeliveredLinks()
        {
            var media = new Media("p202", true);
            var factory = this.NewListenerFactory(media);
            await factory.Create<PaymentStateInitialiseMediaPurchase>().ExecuteAsync();
            var paying = await PayAsync(await AddCardAsync(factory));

            this._service.Host.AuthorizesPayments = true;
            try
            {
                Assert.IsType<PaymentStatePaymentSuccess>(await paying.ExecuteAsync());
            }
            finally
            {
                this._service.Host.AuthorizesPayments = false;
            }

            var link = Assert.Single(media.ProductContentLinks);
            Assert.Equal("ope-p202", link.Id);
            Assert.EndsWith("/content/ope-p202", link.Uri);
        }

        [Fact]
        public async Task MediaTheMusicServiceDoesNotKnowFailsWithoutCharging()
        {
            var media = new Media("p999", true);
            var paying = this.NewListenerFactory(media).Create<PaymentStatePaymentInProgress>();
            paying.CreditCard = NewCard("4111111111111111");

            var failed = Assert.IsType<PaymentStatePaymentFail>(await paying.ExecuteAsync());

            Assert.Null(media.PaymentResponse);
            Assert.Null(failed.ServiceErrorTitle);
        }

        [Fact]
        public async Task SubscriptionTheMusicServiceWillNotSellEndsInGenericFailure()
        {
            var factory = this.NewListenerFactory(NewSubscription());

            Assert.IsType<PaymentStateGenericFailure>(await factory.Create<PaymentStateInitialise>().ExecuteAsync());
        }

        [Fact]
        public async Task TransactionTheMusicServiceNeverCompletesEndsInTransactionFailed()
        {
            var factory = this.NewListenerFactory(NewSubscription());
            factory.TransactionId = "tx-unknown";

            Assert.IsType<PaymentStateTransactionFailed>(await factory.Create<PaymentStateCompleteTransaction>().ExecuteAsync());
        }

        private PaymentStateFactory NewFactory(TestPaymentAccount account, string musicToken = null)
        {
            var musicClients = new TestMusicClientFactory(account.User, musicToken);
            var service = new OPEPaymentService(new TestPaymentSettings(this._service.Address), new TestDeviceInformation(), musicClients);
            return new PaymentStateFactory(account, service, musicClients);
        }

        /// <summary>
        /// The music service's listener, signed in (a fresh token, so a fresh payment account), buying the product.
        /// </summary>
        private PaymentStateFactory NewListenerFactory(PurchasableProductBase product)
        {
            var grant = this._service.SignInListener();
            var factory = this.NewFactory(new TestPaymentAccount(grant.UserId, true, true), grant.AccessToken);
            factory.ProductForPurchase = product;
            factory.AccountResponse = new PaymentAccountResponse(true, grant.UserId, grant.UserId);
            return factory;
        }

        private static async Task<PaymentStateCardList> AddCardAsync(PaymentStateFactory factory)
        {
            var adding = factory.Create<PaymentStateAddingCard>();
            adding.CreditCard = NewCard("4111111111111111");
            var purchase = Assert.IsType<PaymentStateCardPurchase>(await adding.ExecuteAsync());
            return Assert.IsType<PaymentStateCardList>(await purchase.ExecuteAsync());
        }

        private static async Task<PaymentStatePaymentInProgress> PayAsync(PaymentStateCardList list)
        {
            var choosing = list.ExecuteAsync();
            list.CardCsc = "123";
            list.PrimaryCommand.Execute(null);
            return Assert.IsType<PaymentStatePaymentInProgress>(await choosing);
        }

        private static Subscription NewSubscription()
        {
            return new Subscription(new PremiumOffering { Id = "offer-1", PriceValue = 4.99, PriceCurrency = "USD", MembershipDays = 30 }, "Premium", true);
        }

        private static CreditCard NewCard(string number)
        {
            return new CreditCard
            {
                CardNumber = number,
                CardType = "VISA",
                HolderName = "Pat Listener",
                DisplayName = "my visa",
                SecurityCode = "123",
                ExpirationDate = new DateTime(DateTime.UtcNow.Year + 2, 12, 31),
                Address = new Address { Line1 = "1 Main St", City = "Springfield", State = "IL", Postcode = "62701", Country = "US", Kind = AddressKind.Personal }
            };
        }

        private sealed class TestProduct : IProduct
        {
            public string Id { get { return "premium-monthly"; } }

            public string Currency { get { return "USD"; } }

            public double Price { get { return 4.99; } }

            public bool IncludesTax { get { return true; } }
        }
    }
}
