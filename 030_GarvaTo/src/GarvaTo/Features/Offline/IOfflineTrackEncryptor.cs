/*
 * Copies data between two streams in each direction: PartEncryptStream writes encrypted output and
 * PartDecryptStream writes decrypted output.
 */
using System.IO;

namespace GarvaTo.Features.Offline
{
    public interface IOfflineTrackEncryptor
    {
        void PartEncryptStream(Stream inputStream, Stream encryptedStream);
        void PartDecryptStream(Stream encryptedStream, Stream outputStream);
    }
}
