/*
 * Client platform types, numbered 0 to 4 and sent as their EnumMember strings. Windows2000 is the
 * default of an unset field.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PlatformType", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PlatformType
	{
		[EnumMember(Value = "Windows2000")]
		Windows2000,
		[EnumMember(Value = "WindowsXP")]
		WindowsXP,
		[EnumMember(Value = "Linux")]
		Linux,
		[EnumMember(Value = "Maemo")]
		Maemo,
		[EnumMember(Value = "Symbian")]
		Symbian,
	}
}
