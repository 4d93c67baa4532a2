using System.Collections.Generic;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.Models.DataTypes.OPE
{
    /// <summary>
    /// <para>OPE CustomerProfileResponse data type represents the XML element for storing customer information.</para>
    /// 
    /// A minimal version of the XML document for using PrecreateCustomer and fetchPaymentMethods:
    /// <code>
    /// &lt;opes:customerProfileRequest xmlns:opes="http://payment.ovi.com/operation" result="Success"/&gt;
    /// </code>
    ///
    /// Error 
    /// <code>
    /// &lt;opes:customerProfileRequest xmlns:opes="http://payment.ovi.com/operation" result="Error"&gt;
    ///   &lt;opes:service result="Error" errorText="Invalid field To" errorTitle="Invalid argument"/&gt;
    /// &lt;/opes:customerProfileRequest&gt;
    /// </code>
    /// </summary>
    [XmlRootAttribute]
    public class CustomerProfileResponse
    {
        /// <summary>
        /// The result of the customer profile request.
        /// </summary>
        [XmlIgnore]
        public CustomerProfileResult? Result { get; set; }

        /// <summary>
        /// String representation of the Result value. <see cref="Result"/>
        /// </summary>
        [XmlAttribute("result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string ResultString
        {
            // With no Result, null keeps the result attribute out of the XML.
            get
            {
                if (!Result.HasValue) return null;
                return Result.Value.StringValueOf();
            }
            // Null leaves Result unchanged; other text is parsed with EnumValueOf into
            // CustomerProfileResult.
            set
            {
                if (value != null)
                    Result = value.EnumValueOf<CustomerProfileResult>();
            }
        }

        /// <summary>
        /// Additional textual information to accompany the Result value. 
        /// OPE: this will be an end-user friendly textual message for display in the WBP (if supported by WBP). 
        /// </summary>
        [XmlAttributeAttribute("errorText")]
        public string ErrorText { get; set; }

        /// <summary>
        /// Additional textual information to accompany the Result value.
        /// </summary>
        [XmlAttributeAttribute("errorTitle")]
        public string ErrorTitle { get; set; }
        
        /// <summary>
        /// Contains paySession id and validateRequired flag.
        /// </summary>
        [XmlElement]
        public Service Service { get; set; }

        /// <summary>
        /// Used for id (an aggregate id of all parameters applicable for payment session/reservation) and 
        /// payload (additional information about the payment session, such as the name of the item being purchased, a carrier command, etc).
        /// </summary>
        [XmlElement]
        public PurchaseSession PurchaseSession { get; set; }

        /// <summary>
        /// Customer information.
        /// </summary>
        [XmlElement]
        public CustomerInformation CustomerInformation { get; set; }

        /// <summary>
        /// List of email adresses related to the logged in user.
        /// </summary>
        [XmlArrayAttribute]
        public List<Email> Emails { get; set; }

        /// <summary>
        /// Contains flow settings for the payment method listing.
        /// </summary>
        [XmlArrayAttribute]
        public List<Setting> FlowSettings { get; set; }
        
        /// <summary>
        /// List of stored billing addresses.
        /// </summary>
        [XmlArrayAttribute]
        public List<Address> Addresses { get; set; }

        /// <summary>
        /// List of stored payment methods.
        /// </summary>
        [XmlArrayAttribute]
        public List<PaymentMethod> PaymentMethods { get; set; }

    }
}
