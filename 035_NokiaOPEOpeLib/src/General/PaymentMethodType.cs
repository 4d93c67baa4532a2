/*
 * Concrete payment method types, 24 members numbered 0 to 23 and sent as their EnumMember strings.
 * VISA, as value 0, is the default of an unset field.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "PaymentMethodType", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum PaymentMethodType
	{
		[EnumMember(Value = "VISA")]
		VISA,
		[EnumMember(Value = "Mastercard")]
		Mastercard,
		[EnumMember(Value = "AmericanExpress")]
		AmericanExpress,
		[EnumMember(Value = "DinersClub")]
		DinersClub,
		[EnumMember(Value = "Solo")]
		Solo,
		[EnumMember(Value = "JCB")]
		JCB,
		[EnumMember(Value = "LaserCard")]
		LaserCard,
		[EnumMember(Value = "Maestro")]
		Maestro,
		[EnumMember(Value = "Discover")]
		Discover,
		[EnumMember(Value = "CarteBleue")]
		CarteBleue,
		[EnumMember(Value = "CarteBancaire")]
		CarteBancaire,
		[EnumMember(Value = "Dankort")]
		Dankort,
		[EnumMember(Value = "DirectWap")]
		DirectWap,
		[EnumMember(Value = "DirectImsi")]
		DirectImsi,
		[EnumMember(Value = "DirectId")]
		DirectId,
		[EnumMember(Value = "MoPsms")]
		MoPsms,
		[EnumMember(Value = "MtPsms")]
		MtPsms,
		[EnumMember(Value = "CoPsms")]
		CoPsms,
		/// <summary>
		/// Stored is value 18 here and 2 in PaymentMethodCategory. Both serialize as Stored but are
		/// separate types, so converting between them must go by name.
		/// </summary>
		[EnumMember(Value = "Stored")]
		Stored,
		[EnumMember(Value = "VisaElectron")]
		VisaElectron,
		[EnumMember(Value = "AuraCard")]
		AuraCard,
		[EnumMember(Value = "HiperCard")]
		HiperCard,
		[EnumMember(Value = "RedirectOnline")]
		RedirectOnline,
		/// <summary>
		/// StoredValue and Stored are separate wire strings.
		/// </summary>
		[EnumMember(Value = "StoredValue")]
		StoredValue,
	}
}
