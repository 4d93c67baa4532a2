/*
 * The only product category the contract can name, sent as CatalogProduct.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
	[DataContract(Name = "ProductCategoryId", Namespace = "http://services.example/opeui/", IsReference = false)]
	public enum ProductCategoryId
	{
		[EnumMember(Value = "CatalogProduct")]
		CatalogProduct,
	}
}
