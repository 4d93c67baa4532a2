/*
 * Outcome of adding a card, serialized under its member names; the two Max values set limit
 * rejections apart from a plain Fail.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "AddCardResult", Namespace = ConstPrivate.DataContractNamespace)]
	public enum AddCardResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "Fail")]
		Fail,
		[EnumMember(Value = "MaxAddressCountReached")]
		MaxAddressCountReached,
		[EnumMember(Value = "MaxCardCountReached")]
		MaxCardCountReached,
	}
}
