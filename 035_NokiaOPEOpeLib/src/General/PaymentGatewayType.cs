/*
 * Payment gateways as data contract values. Each is sent as its EnumMember string, which mostly
 * matches the member name.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentGatewayType", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentGatewayType
	{
		[EnumMember(Value = "NOPS")]
		NOPS,
		/// <summary>
		/// The wire string is T-NOPS because a hyphen cannot appear in a C# identifier. A value
		/// compared by member name would read TNOPS, and one compared by wire string would read
		/// T-NOPS.
		/// </summary>
		[EnumMember(Value = "T-NOPS")]
		TNOPS,
		[EnumMember(Value = "Netsize")]
		Netsize,
		[EnumMember(Value = "OpeTest")]
		OpeTest,
	}
}
