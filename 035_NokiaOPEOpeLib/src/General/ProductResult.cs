/*
 * Outcome codes for a single product, 22 members numbered 0 to 21 and sent as their EnumMember
 * strings. OK is value 0, so an unset ProductResult reads as success.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "ProductResult", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum ProductResult
	{
		[EnumMember(Value = "OK")]
		OK,
		[EnumMember(Value = "InvalidPrice")]
		InvalidPrice,
		[EnumMember(Value = "InvalidTax")]
		InvalidTax,
		[EnumMember(Value = "InvalidId")]
		InvalidId,
		[EnumMember(Value = "InvalidTitle")]
		InvalidTitle,
		[EnumMember(Value = "InvalidContentArea")]
		InvalidContentArea,
		[EnumMember(Value = "InvalidContentType")]
		InvalidContentType,
		[EnumMember(Value = "RejectedContentType")]
		RejectedContentType,
		[EnumMember(Value = "RejectedExternalVendorProductId")]
		RejectedExternalVendorProductId,
		[EnumMember(Value = "UnknownProduct")]
		UnknownProduct,
		[EnumMember(Value = "InvalidProductData")]
		InvalidProductData,
		/// <summary>
		/// DeliveryLimitExceeded is value 11 here but 3 in ProductsResult. The two enums share some
		/// strings but not positions, so mapping between them must go by name.
		/// </summary>
		[EnumMember(Value = "DeliveryLimitExceeded")]
		DeliveryLimitExceeded,
		[EnumMember(Value = "PricingInformationRetrievalFailed")]
		PricingInformationRetrievalFailed,
		[EnumMember(Value = "ContentAreaTypeMismatch")]
		ContentAreaTypeMismatch,
		[EnumMember(Value = "InvalidPriceIncludesTaxFlag")]
		InvalidPriceIncludesTaxFlag,
		[EnumMember(Value = "TaxChanged")]
		TaxChanged,
		[EnumMember(Value = "InvalidInstance")]
		InvalidInstance,
		/// <summary>
		/// Restorable, RestorationNotAllowed, RestorationLimitExceeded and
		/// RestorationDeviceLimitExceeded are four distinct wire strings.
		/// </summary>
		[EnumMember(Value = "Restorable")]
		Restorable,
		[EnumMember(Value = "RestorationNotAllowed")]
		RestorationNotAllowed,
		[EnumMember(Value = "RestorationLimitExceeded")]
		RestorationLimitExceeded,
		[EnumMember(Value = "RestorationDeviceLimitExceeded")]
		RestorationDeviceLimitExceeded,
		/// <summary>
		/// InvalidPromotionCode is value 21 here and 4 in ProductsResult.
		/// </summary>
		[EnumMember(Value = "InvalidPromotionCode")]
		InvalidPromotionCode,
	}
}
