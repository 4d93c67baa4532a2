/*
 * How an address is checked, either by postal code or not at all, each value serialized under its
 * own name.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "AddressVerificationMethod", Namespace = ConstPrivate.DataContractNamespace)]
	public enum AddressVerificationMethod
	{
		[EnumMember(Value = "PostCode")]
		PostCode,
		[EnumMember(Value = "None")]
		None
	}
}
