/*
 * Outcome codes for a mobile network lookup, serialized as their EnumMember strings.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "MobileNetworkResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum MobileNetworkResult
	{
		/// <summary>
		/// OK is value 0 and is the default of an unset field.
		/// </summary>
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "UnknownOperator")]
		UnknownOperator,
		[EnumMember(Value = "UnknownCountry")]
		UnknownCountry,
		[EnumMember(Value = "InvalidOperatorCountry")]
		InvalidOperatorCountry,
	}
}
