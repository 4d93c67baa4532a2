/*
 * Outcome codes for a locale check, serialized by their EnumMember strings.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "LocaleResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum LocaleResult
	{
		/// <summary>
		/// OK is value 0, so an unset LocaleResult reads as OK.
		/// </summary>
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "CountryNotSupported")]
		CountryNotSupported,
		[EnumMember(Value = "LanguageNotSupported")]
		LanguageNotSupported,
		[EnumMember(Value = "RegionNotSupported")]
		RegionNotSupported,
		/// <summary>
		/// UnknownCountry, UnknownRegion and UnknownLanguage are separate values from the matching
		/// NotSupported codes.
		/// </summary>
		[EnumMember(Value = "UnknownCountry")]
		UnknownCountry,
		[EnumMember(Value = "UnknownRegion")]
		UnknownRegion,
		[EnumMember(Value = "LocaleNotSupported")]
		LocaleNotSupported,
		[EnumMember(Value = "UnknownLanguage")]
		UnknownLanguage,
	}
}
