/*
 * Collects the single error reported by a failed account creation response. When an error element
 * is deserialized, its setter replaces the shared error field with a new ErrorData that carries a
 * code name and the element's text. These getters return null, so the values are reachable only
 * through Error. Error then picks the result: a nested weak-password error overrides everything,
 * and otherwise it falls back to age verification and then to an unknown error.
 */
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Wraps the Error content of the account creation response </para>
    /// </summary>
    [DataContract(Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class RegistrationErrorResponse:RegistrationResponse
    {
        /// <summary>
        /// Starts null; each error setter overwrites it, so if several error elements arrive, the
        /// last one read is kept.
        /// </summary>
        private ErrorData error;

        [DataMember]
        internal string captchaError
        {
            set
            {
                error = new ErrorData("captchaError", value,string.Empty);
            }
            get { return null; }
        }

        [DataMember]
        internal string serviceTagError
        {
            set
            {
                error = new ErrorData("serviceTagError", value, string.Empty);
            }
            get { return null; }
        }

        [DataMember]
        internal string usernameReserved
        {
            set
            {
                error = new ErrorData("usernameReserved", value,string.Empty);
            }
            get { return null; }
        }
        [DataMember]
        internal string attributeMissing
        {
            set
            {
                // A missing attribute is reported under the code "errorUnknown", not under its own
                // name.
                error = new ErrorData("errorUnknown", value, string.Empty);
            }
            get { return null; }
        }

        [DataMember]
        internal string attributeSyntaxError
        {
            set
            {
                error = new ErrorData("attributeSyntaxError", value,string.Empty);
            }
            get { return null; }
        }

        internal ErrorData Error
        {
            // Weak password is checked first and wins even over an error already set. Age
            // verification and the unknown default apply only while error is still null. Example:
            // attributeSyntaxError plus a nested passwordError blacklisted gives "weakPassword",
            // while usernameReserved plus ageVerificationNeeded gives "usernameReserved". The
            // chosen value is cached in error.
            get
            {
                if (Extension != null && Extension.SubExtension != null && Extension.SubExtension.WeakPassword!=null && Extension.SubExtension.WeakPassword.Error!=null)
                {
                    error = Extension.SubExtension.WeakPassword.Error;
                }
                else if (error == null && Extension != null && Extension.VerficationMember!=null && Extension.VerficationMember.Error!=null)
                {
                    error = Extension.VerficationMember.Error;
                }
                else if (error == null)
                {
                    // With no recognised element, callers still get an ErrorData with code
                    // "errorUnknown" and empty text instead of null.
                    error = new ErrorData("errorUnknown", string.Empty, string.Empty);
                }
                return error;
            }
        }
        [DataMember(Name = "extensions")]
        internal Extensions Extension { get; set; }

        [DataContract(Name = "extensions", Namespace = "http://account.example/schemas/rest/v1_0")]
        internal class Extensions
        {
            private AgeVerificationNeeded _verficationMember;
            private PasswordError _weakPassword;

            [DataMember(Name = "ageVerificationNeeded")]
            internal AgeVerificationNeeded VerficationMember
            {
                get { return _verficationMember; }
                set { _verficationMember = value; }
            }

            /// <summary>
            /// The weak-password error is read from this nested extensions element, while age
            /// verification is read from the outer one.
            /// </summary>
            [DataMember(Name = "extensions")]
            internal Extensions SubExtension { get; set; }

            [DataMember(Name = "passwordError")]
            internal PasswordError WeakPassword
            {

                get { return _weakPassword; }
                set { _weakPassword = value; }
            }
        }

        [DataContract(Name = "ageVerificationNeeded", Namespace = "http://account.example/schemas/rest/v1_0")]
        internal class AgeVerificationNeeded
        {
            private ErrorData errData;

            [DataMember(Order = 1)]
            internal string ageVerificationMethod
            {
                set
                {
                    // Error stays null until this element is deserialized.
                    errData = new ErrorData("ageVerificationMethod", value, string.Empty);
                }
                get { return null; }
            }

            internal ErrorData Error
            {
                get { return errData; }
            }
        }

        [DataContract(Name = "passwordError", Namespace = "http://account.example/schemas/rest/v1_0")]
        internal class PasswordError
        {
            private ErrorData errData;

            [DataMember(Order = 1)]
            internal string blacklisted
            {
                set
                {
                    // A blacklisted password is reported with the code "weakPassword".
                    errData = new ErrorData("weakPassword", value, string.Empty);
                }
                get { return null; }
            }

            internal ErrorData Error
            {
                get { return errData; }
            }
        }
    }
}
