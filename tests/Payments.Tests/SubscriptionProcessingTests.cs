using System;
using System.Collections.Concurrent;
using Nokia.Payments.Deprecated.Provider;
using Nokia.Payments.Deprecated.Subscription;
using Nokia.Utilities.Serialisation;
using Xunit;

namespace Payments.Tests
{
    /// <summary>
    /// Part 038 (the phone app's subscription purchase) against the music service stand-in, which sells no
    /// subscription and knows no transaction.
    /// </summary>
    [Collection("payment service")]
    public sealed class SubscriptionProcessingTests
    {
        private readonly PaymentServiceFixture _service;

        public SubscriptionProcessingTests(PaymentServiceFixture service)
        {
            this._service = service;
        }

        [Fact]
        public void SubscriptionTheMusicServiceWillNotSellFailsWithoutLaunchingPayment()
        {
            var grant = this._service.SignInListener();
            var musicClients = new TestMusicClientFactory(grant.UserId, grant.AccessToken);
            var payment = new RecordingPaymentProvider();
            var processor = new SubscriptionProcessor(musicClients, new Serialiser(), payment, new SubscriptionPollingProvider(musicClients));
            var statuses = new BlockingCollection<TransactionStatus>();
            processor.StatusChanged += t => statuses.Add(t.Status);
            var userId = Guid.NewGuid();

            processor.Process(userId, new ProductInfo { Id = "offer-1", IsSubscription = true });

            Assert.True(statuses.TryTake(out var first, TimeSpan.FromSeconds(10)));
            Assert.Equal(TransactionStatus.Initiated, first);
            Assert.True(statuses.TryTake(out var last, TimeSpan.FromSeconds(10)));
            Assert.Equal(TransactionStatus.InitialisationFailed, last);
            Assert.Equal(TransactionStatus.InitialisationFailed, processor.GetStateForUser(userId, "offer-1"));
            Assert.False(payment.Launched);
        }

        [Fact]
        public void FirstUsersPurchaseStillEndsWhenASecondUserStartsOneMeanwhile()
        {
            var grant = this._service.SignInListener();
            var musicClients = new TestMusicClientFactory(grant.UserId, grant.AccessToken);
            var processor = new SubscriptionProcessor(musicClients, new Serialiser(), new RecordingPaymentProvider(), new SubscriptionPollingProvider(musicClients));
            var statuses = new BlockingCollection<SubscriptionTransaction>();
            processor.StatusChanged += t => statuses.Add(t);
            var firstUser = Guid.NewGuid();
            var secondUser = Guid.NewGuid();

            processor.Process(firstUser, new ProductInfo { Id = "offer-1", IsSubscription = true });
            processor.Process(secondUser, new ProductInfo { Id = "offer-2", IsSubscription = true });

            for (var i = 0; i < 4; i++)
            {
                Assert.True(statuses.TryTake(out _, TimeSpan.FromSeconds(10)));
            }

            Assert.Equal(TransactionStatus.InitialisationFailed, processor.GetStateForUser(firstUser, "offer-1"));
            Assert.Equal(TransactionStatus.InitialisationFailed, processor.GetStateForUser(secondUser, "offer-2"));
        }

        [Fact]
        public void StatusCheckTheServiceRefusesEndsPollingAsFailedSoItCanResume()
        {
            var grant = this._service.SignInListener();
            var transaction = new SubscriptionTransaction { TransactionId = "tx-unknown", Status = TransactionStatus.PaymentComplete };
            var finished = new BlockingCollection<TransactionStatus>();
            using (var polling = new SubscriptionPolling(new TestMusicClientFactory(grant.UserId, grant.AccessToken), transaction, 1, 0))
            {
                polling.PollingFinished += t => finished.Add(t.Status);
                polling.StartPolling();

                Assert.True(finished.TryTake(out var status, TimeSpan.FromSeconds(10)));
                Assert.Equal(TransactionStatus.PollingFailed, status);
            }
        }

        private sealed class RecordingPaymentProvider : IPaymentProvider
        {
            public event PaymentResponseDelegate StatusChanged { add { } remove { } }

            public bool Launched { get; private set; }

            public void Initialise()
            {
            }

            public void Launch(ProductInfo productInfo, SubscriptionTransaction subscriptionTransaction)
            {
                this.Launched = true;
            }
        }
    }
}
