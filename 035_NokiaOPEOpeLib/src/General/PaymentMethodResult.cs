/*
 * Outcome of naming a payment method, sent as OK or UnrecognizedMethod.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentMethodResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentMethodResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "UnrecognizedMethod")]
		UnrecognizedMethod,
	}
}
