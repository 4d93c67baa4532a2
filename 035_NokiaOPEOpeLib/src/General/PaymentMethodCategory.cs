/*
 * Broad categories of payment method, numbered 0 to 4 in the order declared and sent as their
 * EnumMember strings. CreditCard is the default of an unset field.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentMethodCategory", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentMethodCategory
	{
		[EnumMember(Value = "CreditCard")]
		CreditCard,
		[EnumMember(Value = "OperatorBilling")]
		OperatorBilling,
		[EnumMember(Value = "Stored")]
		Stored,
		[EnumMember(Value = "OnlinePayment")]
		OnlinePayment,
		[EnumMember(Value = "SponsoredFree")]
		SponsoredFree,
	}
}
