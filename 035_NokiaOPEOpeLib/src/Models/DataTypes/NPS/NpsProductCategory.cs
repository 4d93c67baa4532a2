namespace Nokia.OPE.OpeLib.Models.DataTypes.NPS
{
    using System.Xml.Serialization;
    using General;
    using Utilities;

    /// <summary>
    /// The ProductCategory message is an element of the possible payment methods message and represents a product 
    /// category sent to user agent.
    /// </summary>
    [XmlRoot("ProductCategory", Namespace = "http://payment.ovi.com/nps")]
    public class NpsProductCategory
    {
        /// <summary>
        /// The identifier for the supported category
        /// </summary>
        [XmlIgnore]
        public ProductCategoryId? Id { get; set; }

        /// <summary>
        /// String shadow of the category Id. A null Id omits the id attribute.
        /// </summary>
        [XmlAttribute("id")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public string IdString
        {
            get
            {
                return Id != null ? ((ProductCategoryId)Id).StringValueOf() : null;
            }
            set
            {
                if (value != null)
                {
                    // Null text leaves Id unchanged. Only present text is converted to the enum.
                    Id = value.EnumValueOf<ProductCategoryId>();
                }
            }
        }
    }
}
