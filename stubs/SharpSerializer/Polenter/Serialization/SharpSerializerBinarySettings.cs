// Stand-in for Polenter.Serialization.SharpSerializerBinarySettings (SharpSerializer library).
namespace Polenter.Serialization
{
    /// <summary>Settings for binary serialisation.</summary>
    public sealed class SharpSerializerBinarySettings
    {
        public SharpSerializerBinarySettings(BinarySerializationMode mode)
        {
            Mode = mode;
        }

        public BinarySerializationMode Mode { get; private set; }
    }
}
