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
    /// Part 037 (payment states) against the payment service stand-in: the steps of a card purchase,
    /// their error paths, and the unpaid answer ending in the payment failure step.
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
            var adding = factory.Create<PaymentStateAddingCard>();
            adding.CreditCard = NewCard("4111111111111111");

            var purchase = Assert.IsType<PaymentStateCardPurchase>(await adding.ExecuteAsync());
            var list = Assert.IsType<PaymentStateCardList>(await purchase.ExecuteAsync());
            var card = (CreditCard)list.Cards.Single();
            Assert.True(card.Default);
            Assert.Equal("**** 1111", card.CardNumber);

            var choosing = list.ExecuteAsync();
            list.CardCsc = "123";
            list.PrimaryCommand.Execute(null);
            var paying = Assert.IsType<PaymentStatePaymentInProgress>(await choosing);
            var failed = Assert.IsType<PaymentStatePaymentFail>(await paying.ExecuteAsync());

            Assert.Equal(PaymentService.PurchaseRoutes.RefusedTitle, failed.ServiceErrorTitle);
            Assert.Equal(CallState.FAIL, subscription.PaymentResponse.Status);
        }

        [Fact]
        public async Task AuthorisationOutsideASessionFailsWithoutCallingTheService()
        {
            var service = new OPEPaymentService(new TestPaymentSettings(this._service.Address), new TestDeviceInformation(), new TestMusicClientFactory("sessionless"));

            var response = await service.AuthorisePaymentAsync(NewCard("4111111111111111"), new TestProduct());

            Assert.Equal(CallState.FAIL, response.Status);
            Assert.Empty(this._service.Host.Accounts.Get("sessionless").Sessions);
        }

        private PaymentStateFactory NewFactory(TestPaymentAccount account)
        {
            var musicClients = new TestMusicClientFactory(account.User);
            var service = new OPEPaymentService(new TestPaymentSettings(this._service.Address), new TestDeviceInformation(), musicClients);
            return new PaymentStateFactory(account, service, musicClients);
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
