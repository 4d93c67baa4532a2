/*
 * Outcome codes of an authorization, serialized by member name; besides OK and Fail they mark
 * unauthorized callers, unknown transaction ids, requests already done and timeouts.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "AuthorizationResult", Namespace = ConstPrivate.DataContractNamespace)]
	public enum AuthorizationResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "Fail")]
		Fail,
		[EnumMember(Value = "Unauthorized")]
		Unauthorized,
		[EnumMember(Value = "UnknownTransactionId")]
		UnknownTransactionId,
		[EnumMember(Value = "AlreadyDone")]
		AlreadyDone,
		[EnumMember(Value = "Timeout")]
		Timeout
	}
}
