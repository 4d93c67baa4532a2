/*
 * Holds the marketing consent body: email and mobile consent flags kept as strings, plus a service
 * ID that starts as "OneConsent". Values are stored as given and lowercased only when read. The
 * serialized elements come out in email, mobile, serviceId order.
 */
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Marketing User Options</para>
    /// </summary>
    [DataContract(Name = "marketingConsent", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal partial class MarketingUserOptionsData
    {
        private string _email;
        private string _mobile;
        private string _serviceId = "OneConsent";
        /// <summary>
        /// <para>Constructor</para>
        /// </summary>
        /// <param name="Email">Email</param>
        /// <param name="Mobile">Mobile</param>
        internal MarketingUserOptionsData(string Email = "false", string Mobile = "false")
        {
            // Both flags default to the string "false", so a call with no arguments opts out of
            // both.
            this._email = Email;
            this._mobile = Mobile;
        }
        /// <summary>
        /// <para>User email</para>
        /// </summary>
        [DataMember(Order = 0)]
        internal string email
        {
            get
            {
                // Lowercasing on read turns an assigned "True" into "true". A null assigned
                // through the setter makes this getter throw NullReferenceException.
                return this._email.ToString().ToLower();
                
            }
            set
            {
                this._email = value;
            }
        }

       /// <summary>
        /// <para>Mobile User</para>
       /// </summary>
        [DataMember(Order = 1)]
        internal string mobile
        {
            get
            {
                return _mobile.ToString().ToLower();
                
            }
            set
            {
                this._mobile = value;
            }
        }

        /// <summary>
        /// <para>Service Type</para>
        /// </summary>
        [DataMember(Order = 2)]
        internal string serviceId
        {
            get
            {
                return this._serviceId;
            }
            set
            {
                this._serviceId = value;
            }
        }
    }
}
