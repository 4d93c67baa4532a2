using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Wraps the body content of the recoveryMessages call. Head content is handled by the NOA RestRequest class.</para>
    /// </summary>
    [DataContract(Name = "simplifiedSendRecoveryMessageRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class  RecoverPasswordRequest : DataClass
    {
        private readonly string _captchaId;
        private readonly string _captchaText;
        private readonly string _serviceTag;

        internal RecoverPasswordRequest(string captchaText, string captchaId, string serviceTag)
        {
            this._captchaText = captchaText;
            this._captchaId = captchaId;
            this._serviceTag = serviceTag;
        }

        /// <summary>
        /// <para>CAPTCHA id.For users located in China, this is not needed, as we don't make use of CAPTCHAs there.</para>
        /// </summary>
        [DataMember(Order = 0, EmitDefaultValue = false)]
        internal string captchaId
        {
            get 
            {
                // The captcha id is sent only together with captcha text. Without text, both are
                // omitted and serviceTag is sent instead.
                if (string.IsNullOrEmpty(_captchaText)) return null;
                return _captchaId; 
            }
            set { }
        }

        /// <summary>
        /// <para>Text captited from the CAPTCHA </para>
        /// </summary>
        [DataMember(Order = 1, EmitDefaultValue = false)]
        internal string imageText
        {
            get
            {
                if (string.IsNullOrEmpty(_captchaText)) return null;
                return _captchaText;
            }
            set { }
        }

        /// <summary>
        /// <para> Service tag.For users located in China, the serviceTag is always required.</para>
        /// </summary>
        [DataMember(Order = 2, EmitDefaultValue = false)]
        internal string serviceTag
        {
            get
            {
                // serviceTag and the captcha fields are mutually exclusive. Empty captcha text
                // sends the service tag, and non-empty text suppresses it.
                if (string.IsNullOrEmpty(_captchaText)) return _serviceTag;
                return null;
            }
            set { }
        }

        /// <summary>
        /// <para>
        /// Supplying a message body is no longer required. Empty string will always be used.
        /// If using "Reset your Password"
        /// in consumer UI as entry point, the empty body property will be used and password reset message
        /// will be sent 
        /// to the email set up for the account. 
        /// </para>
        /// </summary>
        [DataMember(Order = 3)]
        internal string messageBody
        {
            // Always serialized as an empty element, and incoming values are discarded.
            get { return string.Empty; }
            set { }
        }
    }
}
