/*
 * Decodes a registration failure into one NoaErrorPrivate value. Each flag-style member has a
 * getter that returns null and a setter that records an error. The mere presence of that element
 * therefore decides the error and its content is ignored, except for attributeSyntaxError. Nested
 * extensions carry age-verification and password errors, which Error consults when it is read.
 */
using Nokia.Noa.Sdk.Utilities;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	class RegistrationErrorResponse : RegistrationResponse
	{
		private NoaErrorPrivate error;

		[DataMember]
		internal string captchaError
		{
			get { return null; }
			set { error = NoaErrorPrivate.CaptchaError; }
		}

		[DataMember]
		internal string serviceTagError
		{
			get { return null; }
			set { error = NoaErrorPrivate.ServiceTagError; }
		}

		[DataMember]
		internal string usernameReserved
		{
			get { return null; }
			set { error = NoaErrorPrivate.UserNameReserved; }
		}

		[DataMember]
		internal string attributeMissing
		{
			get { return null; }
			set { error = NoaErrorPrivate.AttributeMissing; }
		}

		[DataMember]
		internal string attributeSyntaxError
		{
			get { return null; }
			// Only the value "email" gives EmailSyntaxError. Any other attribute name, such as
			// "password", gives SyntaxError.
			set { error = (value == "email" ? NoaErrorPrivate.EmailSyntaxError : NoaErrorPrivate.SyntaxError); }
		}

		internal NoaErrorPrivate Error
		{
			// A password error inside the nested SubExtension overrides everything. Otherwise a
			// flag already recorded is kept, then the age-verification error is used, and with
			// none of these the result is UnknownError. The choice is written back to the field,
			// so later reads give the same value. A passwordError directly under the outer
			// extensions is not consulted.
			get
			{
				if (this.Extension != null && this.Extension.SubExtension != null && this.Extension.SubExtension.WeakPassword != null)
				{
					error = this.Extension.SubExtension.WeakPassword.Error;
				}
				else if (error == NoaErrorPrivate.NoError)
				{
					if (this.Extension != null && this.Extension.VerficationMember != null)
					{
						error = this.Extension.VerficationMember.Error;
					}
					else
					{
						error = NoaErrorPrivate.UnknownError;
					}
				}
				return error;
			}
		}

		[DataMember(Name = "extensions")]
		internal Extensions Extension
		{
			get; set;
		}

		[DataContract(Name = "extensions", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
		internal class Extensions
		{
			[DataMember(Name = "ageVerificationNeeded")]
			internal AgeVerificationNeeded VerficationMember
			{
				get { return _verficationMember; }
				set { _verficationMember = value; }
			}

			[DataMember(Name = "extensions")]
			internal Extensions SubExtension
			{
				get;
				set;
			}

			[DataMember(Name = "passwordError")]
			internal PasswordError WeakPassword
			{
				get { return _weakPassword; }
				set { _weakPassword = value; }
			}

			private AgeVerificationNeeded _verficationMember;
			private PasswordError _weakPassword;
		}

		[DataContract(Name = "ageVerificationNeeded", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
		internal class AgeVerificationNeeded
		{
			[DataMember(Order = 1)]
			internal string ageVerificationMethod
			{
				get { return null; }
				// Any ageVerificationMethod value marks age verification as required.
				set { errData = NoaErrorPrivate.AgeVerificationError; }
			}

			internal NoaErrorPrivate Error
			{
				get { return errData; }
			}

			private NoaErrorPrivate errData;
		}

		[DataContract(Name = "passwordError", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
		internal class PasswordError
		{
			[DataMember(Order = 1)]
			internal string blacklisted
			{
				get { return null; }
				set { errData = NoaErrorPrivate.BlacklistedPassword; }
			}

			[DataMember(Order = 2)]
			internal bool blank
			{
				get { return false; }
				// Any blank element sets AttributeMissing, even one whose value is false. When
				// blacklisted and blank both appear, whichever setter runs last decides.
				set { errData = NoaErrorPrivate.AttributeMissing; }
			}

			internal NoaErrorPrivate Error
			{
				get { return errData; }
			}

			private NoaErrorPrivate errData;
		}
	}
}
