/*
 * Tells whether a mobile network is the Home or the Current one, sent as that string.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "MobileNetworkRelation", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum MobileNetworkRelation
	{
		[EnumMember(Value = "Home")]
		Home,
		[EnumMember(Value = "Current")]
		Current,
	}
}
