/*
 * Known device kinds by product name, with Unknown as the zero default value.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    public enum DeviceType
    {
        Unknown,
        Pisa,
        Kuikka,
        Peltori,
        Hendrix,
        Marley,
        Precious,
        Lulu,
        Guru,
        Amanda,
        Angel,
        Murano
    }
}
