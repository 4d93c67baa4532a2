/*
 * Gives read access to service details, environment, language, country and strings such as Imei,
 * Imsi, Mcc and Mnc. Only the three CMCC_ values and Variant can also be set through this
 * interface.
 */
namespace Nokia.OPE.OpeLib.General
{
    public interface IOpeSettings
    {
        ServiceDetails AddCardServiceDetails { get; }
        string CMCC_AspToken { get; set; }
        string CMCC_Phone { get; set; }
        string CMCC_UA { get; set; }
        string Country { get; }
        string Imei { get; }
        string Imsi { get; }
        string Language { get; }
        string Mcc { get; }
        string Mnc { get; }
        string NetworkMcc { get; }
        string NetworkMnc { get; }
        OpeEnvironment OpeEnvironment { get; }
        string ServiceId { get; }
        string SupportUrl { get; }
        string Variant { get; set; }
    }
}
