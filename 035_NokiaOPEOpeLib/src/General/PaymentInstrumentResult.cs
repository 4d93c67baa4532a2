/*
 * Outcome codes for handling a payment instrument, with 45 members numbered 0 to 44 in the order
 * declared. The serializer writes each one as its EnumMember string, so a received string that
 * matches no member fails deserialization. Several codes reuse strings from the other result
 * enums, such as UnknownService, but here they sit at different positions.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentInstrumentResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentInstrumentResult
	{
		/// <summary>
		/// OK is value 0, so an unset PaymentInstrumentResult reads as success. Set failure codes
		/// explicitly.
		/// </summary>
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "Fail")]
		Fail,
		[EnumMember(Value = "UnrecognizedMethod")]
		UnrecognizedMethod,
		[EnumMember(Value = "MethodNotSupported")]
		MethodNotSupported,
		[EnumMember(Value = "InvalidCard")]
		InvalidCard,
		[EnumMember(Value = "AddressDoesNotMatch")]
		AddressDoesNotMatch,
		[EnumMember(Value = "SecurityCodeNeeded")]
		SecurityCodeNeeded,
		[EnumMember(Value = "CardHolderNameNeeded")]
		CardHolderNameNeeded,
		[EnumMember(Value = "InstrumentHasExpired")]
		InstrumentHasExpired,
		/// <summary>
		/// UnknownStoredInstrument, UnrecognizedStoredInstrument and MissingStoredInstrument are
		/// three distinct wire strings. Code that checks one of them does not catch the others.
		/// </summary>
		[EnumMember(Value = "UnknownStoredInstrument")]
		UnknownStoredInstrument,
		[EnumMember(Value = "NotAuthorized")]
		NotAuthorized,
		[EnumMember(Value = "ReturnPointRequired")]
		ReturnPointRequired,
		[EnumMember(Value = "AuthorizationLimitExceeded")]
		AuthorizationLimitExceeded,
		[EnumMember(Value = "PaymentInstrumentCannotBeStored")]
		PaymentInstrumentCannotBeStored,
		[EnumMember(Value = "PaymentInstrumentCountryRefused")]
		PaymentInstrumentCountryRefused,
		[EnumMember(Value = "InvalidCardNumber")]
		InvalidCardNumber,
		[EnumMember(Value = "InvalidCardSecurityCode")]
		InvalidCardSecurityCode,
		[EnumMember(Value = "InvalidCardExpirationDate")]
		InvalidCardExpirationDate,
		[EnumMember(Value = "InvalidCardHolderName")]
		InvalidCardHolderName,
		[EnumMember(Value = "TooSmallAuthorizationAmount")]
		TooSmallAuthorizationAmount,
		[EnumMember(Value = "BalanceTooLow")]
		BalanceTooLow,
		[EnumMember(Value = "CardSecurityViolation")]
		CardSecurityViolation,
		[EnumMember(Value = "CardIssuerSecurityViolation")]
		CardIssuerSecurityViolation,
		[EnumMember(Value = "CardIssuerPaymentFailed")]
		CardIssuerPaymentFailed,
		[EnumMember(Value = "BillingAddressRequired")]
		BillingAddressRequired,
		[EnumMember(Value = "InvalidBillingAddress")]
		InvalidBillingAddress,
		[EnumMember(Value = "PaymentConfirmationNotReceived")]
		PaymentConfirmationNotReceived,
		[EnumMember(Value = "AccountIsLocked")]
		AccountIsLocked,
		[EnumMember(Value = "AccountBandwidthExhausted")]
		AccountBandwidthExhausted,
		[EnumMember(Value = "AccountAuthorizationFailure")]
		AccountAuthorizationFailure,
		[EnumMember(Value = "NoProductAccessRights")]
		NoProductAccessRights,
		[EnumMember(Value = "BillingAddressInvalidState")]
		BillingAddressInvalidState,
		[EnumMember(Value = "UnrecognizedStoredInstrument")]
		UnrecognizedStoredInstrument,
		[EnumMember(Value = "CategoryNotSupported")]
		CategoryNotSupported,
		[EnumMember(Value = "TransactionDenied")]
		TransactionDenied,
		[EnumMember(Value = "CardDeniedByIssuer")]
		CardDeniedByIssuer,
		[EnumMember(Value = "BillingAddressInvalidTaxId")]
		BillingAddressInvalidTaxId,
		[EnumMember(Value = "CardDetailsFailed")]
		CardDetailsFailed,
		/// <summary>
		/// Unverified and VerificationPending are separate codes, so a check for one does not cover
		/// the other.
		/// </summary>
		[EnumMember(Value = "Unverified")]
		Unverified,
		[EnumMember(Value = "VerificationPending")]
		VerificationPending,
		[EnumMember(Value = "MissingStoredInstrument")]
		MissingStoredInstrument,
		/// <summary>
		/// UnknownService is value 41 here but 2 in PurchaseAuthorizationResult and 3 in
		/// PaymentResponseResult. Mapping between these enums must go by name; casting through int
		/// picks the wrong member.
		/// </summary>
		[EnumMember(Value = "UnknownService")]
		UnknownService,
		[EnumMember(Value = "CustomerInformationFailed")]
		CustomerInformationFailed,
		[EnumMember(Value = "PurchaseSessionFailed")]
		PurchaseSessionFailed,
		/// <summary>
		/// NoPaymentMethods is the last member, value 44. A new member added in the middle shifts
		/// every later number, while the wire strings stay the same.
		/// </summary>
		[EnumMember(Value = "NoPaymentMethods")]
		NoPaymentMethods,
	}
}
