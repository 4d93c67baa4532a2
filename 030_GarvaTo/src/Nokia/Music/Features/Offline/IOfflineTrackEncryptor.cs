/*
 * Part-encrypts one stream into another and reverses the process; in both methods the second
 * stream receives the output.
 */
using System.IO;

namespace Nokia.Music.Features.Offline
{
    public interface IOfflineTrackEncryptor
    {
        void PartEncryptStream(Stream inputStream, Stream encryptedStream);
        void PartDecryptStream(Stream encryptedStream, Stream outputStream);
    }
}
