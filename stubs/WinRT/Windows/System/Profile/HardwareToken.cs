// Stand-in for Windows.System.Profile.HardwareToken (Windows Runtime).
using Windows.Storage.Streams;

namespace Windows.System.Profile
{
    public sealed class HardwareToken
    {
        internal HardwareToken(IBuffer id, IBuffer signature, IBuffer certificate)
        {
            this.Id = id;
            this.Signature = signature;
            this.Certificate = certificate;
        }

        public IBuffer Id { get; private set; }

        public IBuffer Signature { get; private set; }

        public IBuffer Certificate { get; private set; }
    }
}
