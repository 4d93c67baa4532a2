/*
 * The one licensing system the contract can name, serialized as the string LKMBE.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "LicensingSystem", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum LicensingSystem
	{
		[EnumMember(Value = "LKMBE")]
		LKMBE,
	}
}
