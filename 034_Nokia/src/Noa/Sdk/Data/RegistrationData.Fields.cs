namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// The registration values as the first-time-use screens and the Windows build name them: the
    /// user's fields are those of UserData (made when first set), and UserDataFields gives them as
    /// the credentials the account is signed in with after it was created.
    /// </summary>
    internal partial class RegistrationData
    {
        internal string Email
        {
            get { return UserData == null ? null : UserData.Email; }
            set { Input().Email = value; }
        }

        internal string Mobile
        {
            get { return UserData == null ? null : UserData.MobilePhoneNumber; }
            set { Input().MobilePhoneNumber = value; }
        }

        internal string Password
        {
            get { return UserData == null ? null : UserData.Password; }
            set { Input().Password = value; }
        }

        internal string SecurityQuestion
        {
            get { return UserData == null ? null : UserData.SecurityQuestion; }
            set { Input().SecurityQuestion = value; }
        }

        internal string SecurityAnswer
        {
            get { return UserData == null ? null : UserData.SecurityAnswer; }
            set { Input().SecurityAnswer = value; }
        }

        internal string DateOfBirth
        {
            get { return UserData == null ? null : UserData.DateOfBirth; }
            set { Input().DateOfBirth = value; }
        }

        internal string FirstName
        {
            get { return UserData == null ? null : UserData.FirstName; }
            set { Input().FirstName = value; }
        }

        internal string LastName
        {
            get { return UserData == null ? null : UserData.LastName; }
            set { Input().LastName = value; }
        }

        /// <summary>The new account's sign-in details: its user name (else e-mail, else mobile) and password.</summary>
        internal AuthenticationData UserDataFields
        {
            get
            {
                var input = UserData ?? new UserDataInput();
                string name = !string.IsNullOrEmpty(UserName) ? UserName
                    : !string.IsNullOrEmpty(input.Email) ? input.Email : input.MobilePhoneNumber;
                return new AuthenticationData
                {
                    EmailOrUserName = name,
                    Password = input.Password,
                    FirstName = input.FirstName,
                    LastName = input.LastName,
                    Language = input.Language,
                    Country = input.Country,
                    DateOfBirth = input.DateOfBirth,
                    MarketingConsent = MarketingInfo != null && MarketingInfo.Email
                };
            }
        }

        private UserDataInput Input()
        {
            return UserData ?? (UserData = new UserDataInput());
        }
    }
}
