/*
 * Records which shadow account creation error a reply reports. Each member has a getter that
 * returns null and a setter that sets error, so an element's presence alone selects the code and
 * its text is ignored. If no element appears, error stays UnknownError, and if several appear, the
 * last one set wins.
 */
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Utilities;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
	[DataContract(Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	partial class shadowAccountCreationError
	{
		internal NoaErrorPrivate error = NoaErrorPrivate.UnknownError;

		[DataMember]
		internal string accountAlreadyExistsError
		{
			get
			{
				return null;
			}
			set
			{
				error = NoaErrorPrivate.AccountAlreadyExistsError;
			}
		}

		[DataMember]
		internal string emailAddressReservedError
		{
			get
			{
				return null;
			}
			set
			{
				error = NoaErrorPrivate.EmailAddressReservedError;
			}
		}

		[DataMember]
		internal string attributeMissing
		{
			get
			{
				return null;
			}
			set
			{
				error = NoaErrorPrivate.AttributeMissing;
			}
		}

		[DataMember]
		internal string attributeSyntaxError
		{
			get
			{
				return null;
			}
			set
			{
				error = NoaErrorPrivate.AttributeSyntaxError;
			}
		}

		[DataMember]
		internal string ageVerificationNeeded
		{
			get
			{
				return null;
			}
			set
			{
				error = NoaErrorPrivate.AgeVerificationNeeded;
			}
		}
	}
}
