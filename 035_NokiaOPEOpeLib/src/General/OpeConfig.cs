using System;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// This class contains constant values which are used when 
    /// making requests to the OPE services.
    /// </summary>
    internal class OpeConfig
    {
        /// <summary>
        /// Addcard namespace
        /// </summary>
        public const String AddCardNamespace = "http://www.payment.example/dcommacapi";

        /// <summary>
        /// Add card service url related
        /// </summary>
        public const String AddCardReqStr = "customer/addcard?method=PUT";

        /// <summary>
        /// Card context service url related
        /// </summary>
        public const String CardContextReqStr = "customer/cardcontext?method=GET";

        /// <summary>
        /// Catalog service namespace
        /// </summary>
        public const String CatalogNamespace = "http://payment.example/catalog";

        /// <summary>
        /// Request DCOMMACAPI rest service version
        /// </summary>
        public const String DcommacRestApiVersion = "/dcommacapi/1.0/";

        /// <summary>
        /// Version tag for OpeLib, dcommac and OPE rest services. 
        /// </summary>
        public const string ClientVersion = "0.1.7";
        
        /// <summary>
        /// Constant value in milliseconds for the http request timeout.
        /// Set to 3 minutes.
        /// </summary>
        public const int RequestTimeout = 180000;
        
        /// <summary>
        /// OpeLib default payment timeout value.
        /// </summary>
        public const int DefaultMatTimeout = 14400000;

        /// <summary>
        /// Constant string which contains the OPE rest service version which
        /// is used in the service request
        /// </summary>
        public const String RestApiVersion = "/operest/1.1/";

        /// <summary>
        /// Constant string which contains the OPE rest service Url which
        /// is used in the service request - PROD service url
        /// </summary>
        public const String OpeProdHostUrl = "https://payment.example";

        /// <summary>
        /// Addcard OPE rest service 
        /// </summary>
        public const String OpeCardProdHostUrl = "https://card.payment.example";

        /// <summary>
        /// Constant string which contains the OPE rest service Url which
        /// is used in the service request - IT service url
        /// </summary>
        public const String OpeItHostUrl = "https://payment.it.example";

        /// <summary>
        /// Addcard IT OPE rest service
        /// </summary>
        public const String OpeCardItHostUrl = "https://card.payment.it.example";

        /// <summary>
        /// Constant string which contains the OPE rest service Url which
        /// is used in the service request - DEVINT service url
        /// </summary>
        public const String OpeDevintHostUrl = "https://payment.devint.example";

        /// <summary>
        /// Addcard DEVINT OPE rest service
        /// </summary>
        public const String OpeCardDevintHostUrl = "https://card.payment.devint.example";

        /// <summary>
        /// Constant string which contains the OPE rest service Url which
        /// is used in the service request - ST service url
        /// </summary>
        public const String OpeStgHostUrl = "https://payment.st.example";

        /// <summary>
        /// Addcard ST OPE rest service
        /// </summary>
        public const String OpeCardStgHostUrl = "https://card.payment.st.example";

        /// <summary>
        /// Constant string which contains the OPE rest service Url which
        /// is used in the service request - PI2 service url
        /// </summary>
        public const String OpePi2HostUrl = "https://payment.pi2.example";

        /// <summary>
        /// Addcard PI2 OPE rest service
        /// </summary>
        public const String OpeCardPi2HostUrl = "https://card.payment.pi2.example";

        /// <summary>
        /// Constant string which contains the OPE rest service Url which
        /// is used in the service request - PI3 service url
        /// </summary>
        public const String OpePi3HostUrl = "https://payment.pi3.example";

        /// <summary>
        /// Addcard PI3 OPE rest service
        /// </summary>
        public const String OpeCardPi3HostUrl = "https://card.payment.pi3.example";

        /// <summary>
        /// OPE request namespace used in sent POST and PUT requests
        /// </summary>
        public const String OpeNamespace = "http://payment.example/ope";

        /// <summary>
        /// NPS request namespace used in sent POST and PUT requests
        /// </summary>
        public const String NpsNamespace = "http://payment.example/nps";
        
        /// <summary>
        /// OPE 1.1 request types
        /// </summary>
        public const String PurchaseInformationReqStr = "purchase?method=GET";
        /// <summary>
        /// These paths are relative; they get joined after a host URL and a REST version prefix.
        /// For example, PurchaseReqStr goes after RestApiVersion "/operest/1.1/".
        /// </summary>
        public const String PurchaseReqStr = "customer/purchases?method=POST";
        public const String PurchaseCancelReqStr = "customer/purchases/cancel?method=POST";
        public const String PaymentStatusReqStr = "customer/payment?method=GET";
        public const String SubscriptionPaymentStatusReqStr = "customer/payment/subscription?method=GET";
        public const String PurchaseHistoryReqStr = "customer/payment/history?method=GET";
        /// <summary>
        /// This is the only path here with no "?method=" suffix. Code that expects every path to
        /// carry a method query must allow for that.
        /// </summary>
        public const String DeleteCardReqStr = "customer/payment/instruments/delete";
        public const String SubscriptionPurchaseReqStr = "customer/purchases/subscription?method=POST";
        public const String SendDeliveryNotReqStr = "customer/purchases/delivery?method=PUT";
        /// <summary>
        /// The HTTP verb is carried in the "method" query parameter of each path. Changing it means
        /// editing the string itself, not the request builder.
        /// </summary>
        public const String PurchaseAuthorizationReqStr = "customer/purchases/authorize?method=POST";
        
        /// <summary>
        /// OPE OAuth realm which can be used for requests
        /// </summary>
        public const String OpeOauthRealm = "OVIPurchase";

        /// <summary>
        /// Latest OPE schema version, updated on every request, because
        /// OPE rest services are keeping notice the latest supported version
        /// </summary>
        public const String LatestSchemaVersion = "August 30th 2011";
    }
}
