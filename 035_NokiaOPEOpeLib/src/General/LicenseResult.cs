/*
 * Result codes for a license request, each sent over the wire as its EnumMember string; OK comes
 * first, so it is value 0.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "LicenseResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum LicenseResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "LicenseNotSupported")]
		LicenseNotSupported,
		[EnumMember(Value = "InvalidPeriod")]
		InvalidPeriod,
	}
}
