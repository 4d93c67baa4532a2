using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LocalHttp;
using Nokia.OPE.OpeLib;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
using Nokia.OPE.OpeLib.RequestInfo;
using Nokia.OPE.OpeLib.Utilities;
using Xunit;

namespace Payments.Tests
{
    /// <summary>
    /// Part 035 (operator payment library) against the payment service stand-in: requests built,
    /// sent to the address its endpoint setting names, answers parsed; the unpaid answers handled.
    /// </summary>
    [Collection("payment service")]
    public sealed class OpeLibTests
    {
        private readonly PaymentServiceFixture _service;

        public OpeLibTests(PaymentServiceFixture service)
        {
            this._service = service;
        }

        [Fact]
        public void PurchaseInformationOpensSessionAndReadsCardRules()
        {
            var ope = NewOpe("info-user");

            var answer = OpenSession(ope);

            Assert.Equal(ResponseStatus.OK, answer.Item2);
            Assert.Equal(PurchaseInformationResult.OK, answer.Item1.Result);
            Assert.False(string.IsNullOrEmpty(ope.SessionData.PurchaseSession.Id));
            Assert.Contains(ope.SessionData.PurchaseSession.Id, this._service.Host.Accounts.Get("info-user").Sessions);
            var visa = answer.Item1.PaymentMethodInformations.Single(m => m.Type == PaymentMethodType.VISA);
            Assert.Equal(PaymentMethodCategory.CreditCard, visa.Category);
            Assert.True(visa.Transaction.AuthorizationRequiresCsc);
            Assert.Equal((short)3, visa.Transaction.Validation.CSC.Max);
            Assert.Equal(CardCodeLocation.Back, visa.Transaction.Validation.CSC.CardCodeLocation);
        }

        [Fact]
        public void AddCardRefusedNumberComesBackAsCardErrorThenAValidCardIsListed()
        {
            var ope = NewOpe("card-user");

            var refused = AddCard(ope, "4111111111111112");
            Assert.Equal(ResponseStatus.OpeError, refused.Item2);
            Assert.Equal(AddCardResult.Fail, refused.Item1.Result);
            var error = refused.Item1.CardErrors.CardErrorList.Single();
            Assert.Equal(ErrorId.cardNumber, error.Id);
            Assert.Equal(ErrorCode.Invalid, error.Code);

            var added = AddCard(ope, "4111111111111111");
            Assert.Equal(ResponseStatus.OK, added.Item2);
            Assert.Equal(AddCardResult.OK, added.Item1.Result);

            var stored = OpenSession(ope).Item1.StoredInstruments.Single();
            Assert.Equal(PaymentMethodType.VISA, stored.Type);
            Assert.Equal("**** 1111", stored.Detail);
            Assert.True(stored.UserPreferred);
        }

        [Fact]
        public void CardAuthorisationIsRefusedAsUnpaid()
        {
            var ope = NewOpe("unpaid-card-user");
            AddCard(ope, "4111111111111111");
            var card = OpenSession(ope).Item1.StoredInstruments.Single();

            var answer = Authorize(ope, card.Id);

            Assert.Equal(ResponseStatus.OpeError, answer.Item2);
            Assert.Equal(PurchaseAuthorizationResult.Fail, answer.Item1.Result);
            Assert.Equal(PaymentService.PurchaseRoutes.RefusedTitle, answer.Item1.ErrorTitle);
            Assert.Null(answer.Item1.Authorization);
        }

        [Fact]
        public void OperatorBillingPurchaseIsRefusedAsUnpaid()
        {
            var ope = NewOpe("unpaid-bill-user");
            OpenSession(ope);

            PurchaseResponse response = null;
            ResponseStatus? status = null;
            ope.PurchaseResponse += (r, s) => { response = r; status = s; };
            Assert.True(ope.RequestPurchase(new PurchaseRequestParams { ProductId = "sub-1", Price = 4.99m, CurrencyCode = CurrencyCode.USD, PriceIncludesTax = true, IsSubscription = true }));
            UiThread.RunUntil(() => status != null);

            Assert.Equal(ResponseStatus.OpeError, status);
            Assert.Equal(PurchaseResult.PaymentFailed, response.Result);
            Assert.Equal(PaymentService.PurchaseRoutes.RefusedText, response.ErrorText);
        }

        [Fact]
        public void PurchaseWithoutSessionFailsBeforeSending()
        {
            var ope = NewOpe("no-session-user");

            ResponseStatus? status = null;
            PurchaseResponse response = new PurchaseResponse();
            ope.PurchaseResponse += (r, s) => { response = r; status = s; };
            ope.RequestPurchase(new PurchaseRequestParams { ProductId = "p1", Price = 1m, CurrencyCode = CurrencyCode.USD });
            UiThread.RunUntil(() => status != null);

            Assert.Equal(ResponseStatus.ServerError, status);
            Assert.Null(response);
            Assert.Empty(this._service.Host.Accounts.Get("no-session-user").Sessions);
        }

        [Fact]
        public void AuthorisationTheTestAllowsCarriesTransactionAndDelivery()
        {
            var ope = NewOpe("paid-user");
            AddCard(ope, "5555555555554444");
            var card = OpenSession(ope).Item1.StoredInstruments.Single();

            this._service.Host.AuthorizesPayments = true;
            Tuple<PurchaseAuthorizationResponse, ResponseStatus> answer;
            try
            {
                answer = Authorize(ope, card.Id);
            }
            finally
            {
                this._service.Host.AuthorizesPayments = false;
            }

            Assert.Equal(ResponseStatus.OK, answer.Item2);
            Assert.Equal(PurchaseAuthorizationResult.OK, answer.Item1.Result);
            Assert.StartsWith("txn-", answer.Item1.Authorization.TransactionId);
            Assert.Equal(CurrencyCode.EUR, answer.Item1.Products.CurrencyCode);
            var product = answer.Item1.Products.Product.Single();
            Assert.Equal("track-7", product.Id);
            Assert.Equal(0.99m, product.Price);
            var links = Encoding.UTF8.GetString(Convert.FromBase64String(product.DeliveryInformation.Binary.Value));
            Assert.Contains(this._service.Address + "/content/track-7", links);
        }

        [Fact]
        public void ErrorAnswerOfUnknownLengthIsReadAndPassedOn()
        {
            using (var page = new ChunkedPage { Status = 400 })
            {
                page.Start();

                var answer = Send(new OpeHttpManager(new Uri(page.BaseAddress), "GET"));

                Assert.IsType<WebException>(answer.Error);
                Assert.Equal("answered GET", answer.Response);
            }
        }

        private static HttpResponseCompleteEventArgs Send(OpeHttpManager manager)
        {
            HttpResponseCompleteEventArgs answer = null;
            manager.ResponseComplete += e => answer = e;
            manager.Execute();
            UiThread.RunUntil(() => answer != null);
            return answer;
        }

        private static Ope NewOpe(string user)
        {
            return new Ope(new TestSsoFactory(user), new TestOpeSettings());
        }

        private static Tuple<PurchaseInformationResponse, ResponseStatus> OpenSession(Ope ope)
        {
            PurchaseInformationResponse response = null;
            ResponseStatus? status = null;
            OpeResponseHandler<PurchaseInformationResponse> handler = (r, s) => { response = r; status = s; };
            ope.PurchaseInformationResponse += handler;
            ope.RequestPurchaseInformation(new PurchaseInformationRequestParams { CreateNewSession = true });
            UiThread.RunUntil(() => status != null);
            ope.PurchaseInformationResponse -= handler;
            return Tuple.Create(response, status.Value);
        }

        private static Tuple<AddCardResponse, ResponseStatus> AddCard(Ope ope, string number)
        {
            AddCardResponse response = null;
            ResponseStatus? status = null;
            OpeResponseHandler<AddCardResponse> handler = (r, s) => { response = r; status = s; };
            ope.AddCardResponse += handler;
            ope.AddCard(new AddCardRequestParams
            {
                Card = new Card
                {
                    Type = number.StartsWith("4") ? CardPaymentMethodName.VISA : CardPaymentMethodName.Mastercard,
                    CardHolderName = "Pat Listener",
                    CardNumber = number,
                    CSC = "123",
                    ExpirationMonth = "12",
                    ExpirationYear = (DateTime.UtcNow.Year + 2).ToString(),
                    CardBillingAddress = new BillingAddress { Line1 = "1 Main St", City = "Springfield", State = "IL", PostCode = "62701", Country = CountryCode.US }
                }
            });
            UiThread.RunUntil(() => status != null);
            ope.AddCardResponse -= handler;
            return Tuple.Create(response, status.Value);
        }

        private static Tuple<PurchaseAuthorizationResponse, ResponseStatus> Authorize(Ope ope, string cardId)
        {
            PurchaseAuthorizationResponse response = null;
            ResponseStatus? status = null;
            ope.AuthorizePurchaseResponse += (r, s) => { response = r; status = s; };
            ope.RequestAuthorizePurchase(new PurchaseAuthorizationRequestParams
            {
                StoredInstrumentId = cardId,
                CardSecurityCode = "123",
                ProductId = "track-7",
                Price = 0.99m,
                PriceIncludesTax = true,
                CurrencyCode = CurrencyCode.EUR
            });
            UiThread.RunUntil(() => status != null);
            return Tuple.Create(response, status.Value);
        }

        /// <summary>Answers every request with its status and a body of unknown length naming the method.</summary>
        private sealed class ChunkedPage : LocalHttpHost
        {
            public int Status { get; set; }

            protected override Task HandleAsync(HttpListenerContext context)
            {
                byte[] body = Encoding.UTF8.GetBytes("answered " + context.Request.HttpMethod);
                context.Response.StatusCode = this.Status;
                context.Response.SendChunked = true;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                return Task.CompletedTask;
            }
        }
    }
}
