/*
 * Outcome of looking up a payment provider, sent as OK or UnknownPaymentProvider.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentProviderResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentProviderResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "UnknownPaymentProvider")]
		UnknownPaymentProvider,
	}
}
