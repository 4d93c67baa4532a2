using System.Security.Cryptography;
using System.Text;

namespace Nokia.Device.Utilities.Data
{
    /// <summary>
    /// The active SIM and the network it is registered in: home MCC/MNC, the SHA-1 of the
    /// subscriber number (MSIN), the network's MCC/MNC, location area and cell, and the country.
    /// </summary>
    internal class SimData
    {
        internal string MCC { get; set; }
        internal string MNC { get; set; }
        internal byte[] HashedMSIN { get; set; }
        internal string NetworkMCC { get; set; }
        internal string NetworkMNC { get; set; }
        internal string LAC { get; set; }
        internal string CellId { get; set; }
        internal string CountryCode { get; set; }

        /// <summary>True when the SIM's home network (MCC, MNC) and subscriber hash were read.</summary>
        internal bool HasValidData()
        {
            return !string.IsNullOrEmpty(MCC) && !string.IsNullOrEmpty(MNC) && HashedMSIN != null && HashedMSIN.Length > 0;
        }

        /// <summary>A digest of the SIM identity (MCC, MNC and hashed MSIN), to notice a SIM change.</summary>
        internal string GetSIMDataHash()
        {
            using (var sha = SHA1.Create())
            {
                var input = new StringBuilder();
                input.Append(MCC).Append('|').Append(MNC).Append('|');
                if (HashedMSIN != null)
                {
                    input.Append(System.Convert.ToBase64String(HashedMSIN));
                }
                return System.Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(input.ToString())));
            }
        }
    }
}
