using System.Globalization;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Wraps the body content of the captchas call. Head content is handled by the NOA RestRequest class.</para>
    /// </summary>
    [DataContract(Name = "captchaCreationRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class CaptchaRequestData : DataClass
    {
        /// <summary>
        /// <para>
        /// Two letter language code.
        /// </para>
        /// </summary>
        [DataMember]
        internal string language
        {
            // The value always comes from the current culture at serialization time, and the empty
            // setter ignores anything deserialized, so the property is effectively read-only.
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
            set { }
        }
    }
}
