/*
 * Builds the body of a registration request for data-contract serialization, reading most values
 * on demand from the wrapped RegistrationData. Captcha id and image text are sent only when
 * captcha text is present; otherwise the service tag is sent, and EmitDefaultValue = false drops
 * whichever members are null. User data is created lazily and cached, while marketing consent is
 * copied once at construction.
 */
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Name = "registrationRequest",
                  Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class RegistrationRequestData : DataClass
    {
        #region constructors
        internal RegistrationRequestData(RegistrationData data, string serviceTag)
        {
            _registrationData = data;
            // Dereferences data at once, so a null argument throws here; the consent object read
            // now is kept even if MarketingInfo is later reassigned.
            marketingConsent = _registrationData.MarketingInfo;
            _serviceTag = serviceTag;
        }
        #endregion

        #region variables

        private readonly RegistrationData _registrationData;

        #endregion

        #region members

        [DataMember(Order = 0, EmitDefaultValue = false)]
        internal string captchaId
        {
            get
            {
                if (string.IsNullOrEmpty(_registrationData.CaptchaText))
                    return null;
                else
                    return _registrationData.CaptchaId;
            }
            // The empty setter discards any incoming value, so the getter alone decides what is
            // written.
            set { }
        }

        [DataMember(Order = 1, EmitDefaultValue = false)]
        internal string imageText
        {
            get
            {
                if (string.IsNullOrEmpty(_registrationData.CaptchaText))
                    return null;
                else
                    return _registrationData.CaptchaText;
            }
            set { }
        }

        private readonly string _serviceTag;

        [DataMember(Order = 2, EmitDefaultValue = false)]
        internal string serviceTag
        {
            get
            {
                // Example: with CaptchaText null or "", serviceTag is written and captchaId and
                // imageText are omitted; with text present, the reverse.
                if (string.IsNullOrEmpty(_registrationData.CaptchaText))
                    return _serviceTag;
                else
                    return null;
            }
            set { }
        }

        private UserInfoForRegistration _userInput;

        [DataMember(Order = 3)]
        internal UserInfoForRegistration userData
        {
            get
            {
                if (_userInput == null)
                {
                    // Created on first read and reused afterwards, so later reads return the same
                    // instance.
                    _userInput = new UserInfoForRegistration(_registrationData);
                }
                return _userInput;
            }
            set { }
        }

        #region MarketingConsent

        private MarketingUserOptionsData _marketingConsent;

        [DataMember(Order = 4)]
        internal MarketingUserOptionsData marketingConsent
        {
            get { return _marketingConsent; }
            set { _marketingConsent = value; }
        }

        #endregion
        #endregion

    }
}
