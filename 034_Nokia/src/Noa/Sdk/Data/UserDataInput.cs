/*
 * Holds the values gathered to register a new user. UserDataInput carries the personal fields and
 * password, and RegistrationData wraps it together with the captcha answer and id, user name,
 * marketing options and service id. The shown members are plain auto-properties with no checks, so
 * reference-typed values stay null until assigned.
 */
#region NameSpaces

using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;

#endregion

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// The user data input to register.
    /// </summary>
    internal class UserDataInput
    {
        internal string MobilePhoneNumber { get; set; }
        internal string Email { get; set; }
        internal string Password { get; set; }
        internal string SecurityQuestion { get; set; }
        internal string SecurityAnswer { get; set; }
        internal string Language { get; set; }
        internal string Country { get; set; }
        internal string DateOfBirth { get; set; }
        internal string FirstName { get; set; }
        internal string LastName { get; set; }
        /// <summary>
        /// Unlike the string properties, this enum never reads as null; it holds the enum's default
        /// value until set.
        /// </summary>
        internal Gender Gender { get; set; }
    }

    /// <summary>
    /// The data input to register.
    /// </summary>
    internal partial class RegistrationData
    {
        internal string CaptchaText { get; set; }
        internal string CaptchaId { get; set; }
        internal string UserName { get; set; }
        internal Noa.Sdk.Data.SerializationClasses.MarketingUserOptionsData MarketingInfo { get; set; }
        internal string ServiceId { get; set; }
        internal UserDataInput UserData { get; set; }
    }
}
