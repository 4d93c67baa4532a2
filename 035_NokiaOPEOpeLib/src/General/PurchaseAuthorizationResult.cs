/*
 * Outcome codes for authorizing a purchase, 12 members numbered 0 to 11 and sent as their
 * EnumMember strings. OK is value 0, the default of an unset field.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PurchaseAuthorizationResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PurchaseAuthorizationResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "Fail")]
		Fail,
		[EnumMember(Value = "UnknownService")]
		UnknownService,
		[EnumMember(Value = "CustomerInformationFailed")]
		CustomerInformationFailed,
		/// <summary>
		/// Each InformationFailed code names the part of the request that failed: customer,
		/// delivery or product.
		/// </summary>
		[EnumMember(Value = "DeliveryInformationFailed")]
		DeliveryInformationFailed,
		[EnumMember(Value = "ProductInformationFailed")]
		ProductInformationFailed,
		[EnumMember(Value = "PaymentInstrumentFailed")]
		PaymentInstrumentFailed,
		[EnumMember(Value = "PurchaseSessionFailed")]
		PurchaseSessionFailed,
		[EnumMember(Value = "NoPaymentMethods")]
		NoPaymentMethods,
		[EnumMember(Value = "PriceMismatch")]
		PriceMismatch,
		[EnumMember(Value = "AuthenticationRequired")]
		AuthenticationRequired,
		/// <summary>
		/// Timeout is the last member, value 11. Adding a member before it changes its number but
		/// not its wire string.
		/// </summary>
		[EnumMember(Value = "Timeout")]
		Timeout,
	}
}
