/*
 * Outcome codes for a set of products, numbered 0 to 4 and sent as their EnumMember strings. OK is
 * the default of an unset field.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "ProductsResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum ProductsResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "CurrencyNotSupported")]
		CurrencyNotSupported,
		[EnumMember(Value = "InvalidProductInformation")]
		InvalidProductInformation,
		[EnumMember(Value = "DeliveryLimitExceeded")]
		DeliveryLimitExceeded,
		[EnumMember(Value = "InvalidPromotionCode")]
		InvalidPromotionCode,
	}
}
