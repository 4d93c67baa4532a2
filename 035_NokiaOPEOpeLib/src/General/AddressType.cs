/*
 * Kind of address a value refers to, each member serialized under its own name; None means neither
 * kind.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "AddressType", Namespace = ConstPrivate.DataContractNamespace)]
	public enum AddressType
	{
		[EnumMember(Value = "None")]
        None,
        [EnumMember(Value = "Billing")]
        Billing,
        [EnumMember(Value = "Buyer")]
		Buyer
	}
}
