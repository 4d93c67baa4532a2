/*
 * Defines a two-value gender enum and the internal result codes, E_OK first, that IStorage.Write
 * returns.
 */
namespace Nokia.Noa.Sdk.Data
{
    internal enum Gender
    {
        MALE,
        FEMALE
    }


    public enum InternalErrorCode
    {
        E_OK,
        E_LOGIN_NEEDS_APPROVAL,
        E_UNKNOWN_ERROR,
        E_WEAK_PASSWORD,
        E_INSUFFICIENT_DISK_SPACE,
        E_DISK_ACCESS_DENIED,
        E_DISK_GENERAL_ERROR,
        E_INVALID_OR_EXPIRED_EXTERNAL_TOKEN
    }
}
