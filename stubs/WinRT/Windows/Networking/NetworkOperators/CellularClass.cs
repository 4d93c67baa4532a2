// Stand-in for Windows.Networking.NetworkOperators.CellularClass (Windows Runtime).
namespace Windows.Networking.NetworkOperators
{
    public enum CellularClass
    {
        None = 0,
        Gsm = 1,
        Cdma = 2,
    }
}
