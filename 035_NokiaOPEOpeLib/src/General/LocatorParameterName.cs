/*
 * Names of the parameters a locator can carry. They are serialized by their EnumMember strings,
 * not by number. Renaming a C# member keeps the wire form as long as its Value string stays the
 * same.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "LocatorParameterName", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum LocatorParameterName
	{
		[EnumMember(Value = "TechnologyType")]
		TechnologyType,
		[EnumMember(Value = "MimeType")]
		MimeType,
		[EnumMember(Value = "Description")]
		Description,
		[EnumMember(Value = "Size")]
		Size,
		[EnumMember(Value = "Vendor")]
		Vendor,
		[EnumMember(Value = "ContentName")]
		ContentName,
		[EnumMember(Value = "ContentUrl")]
		ContentUrl,
		[EnumMember(Value = "ContentIdentifier")]
		ContentIdentifier,
	}
}
