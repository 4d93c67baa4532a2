// Stand-in for Polenter.Serialization.BinarySerializationMode (SharpSerializer library).
namespace Polenter.Serialization
{
    /// <summary>How the binary format lays out type names; only Burst (names written inline) is used.</summary>
    public enum BinarySerializationMode
    {
        Burst
    }
}
