using System.Xml.Serialization;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// OPE IncludeInformation data type. Makes it possible WBPs to request for disabled credit cards and delivery information.
    /// </summary>
    [XmlRootAttribute]
    public class IncludeInformation
    {
        /// <summary>
        /// If true, OPE may provide payment methods that cannot be used at this moment. 
        /// For example, an expired card is returned in the payment methods list.
        /// </summary>
        [XmlIgnore]
        public bool? DisabledCards { get; set; }
        
        /// <summary>
        /// String representation of <see cref="DisabledCards"/> property.
        /// </summary>
        [XmlAttribute("disabledCards")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string DisabledCardsString
        {
            // A null DisabledCards leaves the disabledCards attribute out, so not asking differs
            // from an explicit false.
            get { return this.DisabledCards.ToXmlString(); }
            set
            {
                // Null is ignored, so a value already held is kept.
                if (value != null) DisabledCards = value.ToBoolean();
            }
        }

        /// <summary>
        /// If true, WBP supports SIM and ASP operator delivery information.
        /// </summary>
        [XmlIgnore]
        public bool? DeliveryInformation { get; set; }
        
        /// <summary>
        /// String representation of <see cref="DeliveryInformation"/> property.
        /// </summary>
        [XmlAttribute("deliveryInformation")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string DeliveryInformationString
        {
            // A null DeliveryInformation leaves the deliveryInformation attribute out.
            get { return this.DeliveryInformation.ToXmlString(); }
            set
            {
                // A missing attribute leaves DeliveryInformation null.
                if (value != null)
                    DeliveryInformation = value.ToBoolean();
            }
        }

        /// <summary>
        /// Result of including information.
        /// </summary>
        [XmlAttribute("result")]
        public string Result { get; set; }
    }
}
