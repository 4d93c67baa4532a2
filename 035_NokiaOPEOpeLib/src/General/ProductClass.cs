/*
 * Kinds of product, numbered 0 to 3 and sent as their EnumMember strings. OneTime is the default
 * of an unset field.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "ProductClass", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum ProductClass
	{
		[EnumMember(Value = "OneTime")]
		OneTime,
		[EnumMember(Value = "Credit")]
		Credit,
		[EnumMember(Value = "Subscription")]
		Subscription,
		[EnumMember(Value = "SubscriptionExtension")]
		SubscriptionExtension,
	}
}
