using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// The userData element of a registration request, made from what the user entered: the same
    /// fields, in the same order, as the registration request builder writes (password Base64).
    /// Empty values are left out.
    /// </summary>
    [DataContract(Name = "userData", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class UserInfoForRegistration
    {
        private readonly UserDataInput _input;

        internal UserInfoForRegistration(RegistrationData data)
        {
            _input = (data == null ? null : data.UserData) ?? new UserDataInput();
        }

        [DataMember(Name = "mobile", Order = 0, EmitDefaultValue = false)]
        internal string Mobile { get { return NullIfEmpty(_input.MobilePhoneNumber); } set { } }

        [DataMember(Name = "email", Order = 1, EmitDefaultValue = false)]
        internal string Email { get { return NullIfEmpty(_input.Email); } set { } }

        [DataMember(Name = "password", Order = 2, EmitDefaultValue = false)]
        internal string Password
        {
            get { return string.IsNullOrEmpty(_input.Password) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(_input.Password)); }
            set { }
        }

        [DataMember(Name = "passwordQuestion", Order = 3, EmitDefaultValue = false)]
        internal string PasswordQuestion { get { return NullIfEmpty(_input.SecurityQuestion); } set { } }

        [DataMember(Name = "passwordAnswer", Order = 4, EmitDefaultValue = false)]
        internal string PasswordAnswer { get { return NullIfEmpty(_input.SecurityAnswer); } set { } }

        [DataMember(Name = "language", Order = 5, EmitDefaultValue = false)]
        internal string Language
        {
            get { return NullIfEmpty(_input.Language) ?? CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
            set { }
        }

        [DataMember(Name = "country", Order = 6, EmitDefaultValue = false)]
        internal string Country { get { return NullIfEmpty(_input.Country); } set { } }

        [DataMember(Name = "dateOfBirth", Order = 7, EmitDefaultValue = false)]
        internal string DateOfBirth { get { return NullIfEmpty(_input.DateOfBirth); } set { } }

        [DataMember(Name = "firstName", Order = 8, EmitDefaultValue = false)]
        internal string FirstName { get { return NullIfEmpty(_input.FirstName); } set { } }

        [DataMember(Name = "lastName", Order = 9, EmitDefaultValue = false)]
        internal string LastName { get { return NullIfEmpty(_input.LastName); } set { } }

        private static string NullIfEmpty(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
