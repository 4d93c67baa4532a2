/*
 * Maps a profile query reply straight onto the current session account. OAuth20ProfileResponse
 * creates its OAuth20Profile on demand. Each data member of OAuth20Profile reads and writes
 * through ClientSession.Account, which it captures on first use: identity fields go to the
 * account's UserInfo and personal details to its ProfileInfoPrivate. Deserializing a reply
 * therefore updates that shared account in place rather than filling a separate copy, and
 * ProfileAccount returns that same object. The account type arrives in a nested extensions block
 * and is copied to UserInfo only when AccountWithProfile is read.
 */
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Interface;
using System;
using System.Runtime.Serialization;
using Nokia.Dormevo.Sdk.Interface;


namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
	[DataContract(Name = "profileQueryResponse", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
	public class OAuth20ProfileResponse
	{
		private OAuth20Profile _oauth20Profile;
		[DataMember(Name = "profile")]
		internal OAuth20Profile profile
		{
			get
			{
				// The profile is created on demand, so this property, and ProfileAccount through
				// it, never returns null, even when the reply had no profile element.
				if (this._oauth20Profile == null) this._oauth20Profile = new OAuth20Profile();
				return this._oauth20Profile;
			}
			set { this._oauth20Profile = value; }
		}

		internal Account ProfileAccount
		{
			get
			{
				return this.profile.AccountWithProfile;
			}
		}


		[DataContract(Name = "profile", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
		internal class OAuth20Profile
		{
			private Account _profileAccount;
			/// <summary>
			/// The account is cached on first access, so a later change of ClientSession.Account is
			/// not seen by this profile.
			/// </summary>
			private Account ProfileAccount
			{
				get
				{
					if (this._profileAccount == null)
					{
						this._profileAccount = ClientSession.Account;
					}
					return this._profileAccount;
				}
			}

			private ProfileInformation ProfileInfo
			{
				get
				{
					// Creates ProfileInfoPrivate on the account if it is absent, so the setters
					// for personal fields never write through null.
					if (this.AccountWithProfile.ProfileInfoPrivate == null)
						this.AccountWithProfile.ProfileInfoPrivate = new ProfileInformation();

					return this.AccountWithProfile.ProfileInfoPrivate;
				}
			}

			internal Account AccountWithProfile
			{
				get
				{
					// The copy runs on every read, so it reflects extensions as they stand at that
					// moment. With no extensions block, the account keeps the AccountType it
					// already had.
					if (extensions != null)
					{
						this.ProfileAccount.UserInfo.AccountType = extensions.AccountType;
					}
					return this.ProfileAccount;
				}
			}


			[DataMember(Name = "accountId", Order = 1, IsRequired = true)]
			internal string AccountId
			{
				// The getter and setter go straight to the session account's UserInfo. Reading
				// this property therefore reports whatever the account currently holds, not only
				// what the reply carried.
				get { return this.ProfileAccount.UserInfo.AccountId; }
				set
				{
					this.ProfileAccount.UserInfo.AccountId = value;
				}
			}

			[DataMember(Name = "username", Order=2)]
			internal string UserName
			{
				get { return this.ProfileAccount.UserInfo.UserName; }
				set
				{
					this.ProfileAccount.UserInfo.UserName = value;
				}
			}

			[DataMember(Name = "mobile", Order = 2)]
			internal string MobilePhoneNumber
			{
				get { return this.ProfileAccount.UserInfo.MobilePhoneNumber; }
				set
				{
					this.ProfileAccount.UserInfo.MobilePhoneNumber = value;
				}
			}

			[DataMember(Name = "email", Order=4)]
			internal string EmailAddress
			{
				get { return this.ProfileAccount.UserInfo.EmailAddress; }
				set
				{
					this.ProfileAccount.UserInfo.EmailAddress = value;
				}
			}

			[DataMember(Name="mobileVerified", Order=5)]
			internal string MobileVerified
			{
				get { return this.ProfileAccount.UserInfo.MobileVerified; }
				set
				{
					this.ProfileAccount.UserInfo.MobileVerified = value;
				}
			}

			[DataMember(Name = "emailVerified", Order = 6)]
			internal string EmailVerified
			{
				get { return this.ProfileAccount.UserInfo.EmailVerified; }
				set
				{
					this.ProfileAccount.UserInfo.EmailVerified = value;
				}
			}

			private ProfileInformation _profileInfo = new ProfileInformation();

			[DataMember(Name = "language", Order = 7)]
			internal string Language
			{
				get { return this.ProfileInfo.Language; }
				set
				{
					this.ProfileInfo.Language = value;
				}
			}

			[DataMember(Name = "country", Order = 8)]
			internal string Country
			{
				get { return this.ProfileInfo.Country; }
				set
				{
					this.ProfileInfo.Country = value;
				}
			}

			[DataMember(Name = "dateOfBirth", Order = 9)]
			public DateTime DateOfBirth
			{
				get { return this.ProfileInfo.DateOfBirth; }
				set
				{
					this.ProfileInfo.DateOfBirth = value;
				}
			}

			[DataMember(Name = "firstName", Order = 10)]
			internal string FirstName
			{
				get { return this.ProfileInfo.FirstName; }
				set
				{
					this.ProfileInfo.FirstName = value;
				}
			}

			[DataMember(Name = "lastName", Order = 11)]
			internal string LastName
			{
				get { return this.ProfileInfo.LastName; }
				set
				{
					this.ProfileInfo.LastName = value;
				}
			}

			[DataMember(Name = "gender", Order=12)]
			internal string Gender
			{
				get
				{
					return this.ProfileInfo.Gender;
				}
				set
				{
					this.ProfileInfo.Gender = value;
				}
			}

			[DataMember(Name = "extensions", Order=13)]
			internal Extensions extensions
			{
				get;
				set;
			}

			internal NoAType AccountType
			{
			 get{ return this.ProfileAccount.UserInfo.AccountType; }
			 set
			 {
			  if (extensions == null) { extensions = new Extensions(); }
			  // Keeps the account and the serialized extensions block in step. The block is
			  // created if needed, so the type is emitted when this profile is serialized.
			  this.ProfileAccount.UserInfo.AccountType = this.extensions.AccountType = value;
			 }
			}

			[DataContract(Name = "extensions", Namespace = "http://account.nokia.example/schemas/rest/v1_0")]
			internal class Extensions
			{
				
				[DataMember(Name = "accountType", Order = 1)]
				internal NoAType AccountType
				{
					get;
					set;
				}


			}
		}

	}
}
