/*
 * Holds the outcome of a partner authentication and turns it into a single string and back. The
 * four values are an account profile, a partner profile, an account-exists flag and an external
 * token key. Serialise writes them in the order token, flag, account, partner, joined by CredSep.
 * DeSerialise splits on the same separator and rebuilds the object only when exactly four pieces
 * come back. Any other count returns null.
 */
namespace Nokia.Dormevo.Sdk.Data
{
    using Nokia.Dormevo.Sdk.Interface;
    using Nokia.Dormevo.Sdk.Utilities;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Interface;

    internal class PartnerAuthenticationResponseData
    {
        /// <summary>
        /// Separator between the four serialised fields. Any piece containing this text would shift
        /// the split count in DeSerialise.
        /// </summary>
        private const string CredSep = ",<>,";

        internal PartnerAuthenticationResponseData(Account account, PartnerProfileData partnerProfile, bool dormevoExists, string externalToken)
        {
            NokiaAccountProfile = account;
            PartnerProfile = partnerProfile;
            NokiaAccountExists = dormevoExists;
            ExternalTokenKey = externalToken;
        }

        internal Account NokiaAccountProfile { get; private set; }

        internal PartnerProfileData PartnerProfile { get; private set; }

        internal bool NokiaAccountExists { get; private set; }

        internal string ExternalTokenKey { get; private set; }

        internal string Serialise()
        {
            // The flag is lower-cased, so it reads "true" or "false". With token "abc", a true
            // flag and no profiles, the result is "abc,<>,true,<>,,<>," and this splits into
            // "abc", "true", "" and "".
            var data = ExternalTokenKey + CredSep + NokiaAccountExists.ToString().ToLower() + CredSep;
            if (NokiaAccountProfile != null)
            {
                data += NokiaAccountProfile.Serialise();
            }

            // This separator is always written, even when the account is null, so the partner
            // profile stays in the fourth slot.
            data += CredSep;

            if (PartnerProfile != null)
            {
                data += PartnerProfile.Serialise();
            }

            return data;
        }

        internal static PartnerAuthenticationResponseData DeSerialise(string data)
        {
            // StringSplitOptions.None keeps empty pieces, so null profiles still count toward the
            // four.
            string[] creds = data.Split(new[] { CredSep }, System.StringSplitOptions.None);

            if (creds.Length == 4)
            {
                // Empty pieces become null profiles. bool.Parse throws FormatException when the
                // second piece is not true or false.
                return new PartnerAuthenticationResponseData(
                    string.IsNullOrEmpty(creds[2]) ? null : Account.Deserialise(creds[2]), 
                    string.IsNullOrEmpty(creds[3]) ? null : PartnerProfileData.Deserialise(creds[3]), 
                    bool.Parse(creds[1].ToLower()), 
                    creds[0]);
            }

            return null;
        }
    }
}
