using GarvaTo.Features.Offline;
using System.IO;
using System.Security.Cryptography;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class OfflineTrackEncryptor : IOfflineTrackEncryptor
    {
        private const int ChunkSize = 50000;

        private readonly byte[] _key = new byte[32];
        private readonly byte[] _vector = { 137, 148, 52, 235, 119, 78, 233, 139, 19, 39, 18, 206, 252, 247, 49, 216 };

        public void PartEncryptStream(Stream inputStream, Stream encryptedStream)
        {
            using (var aesManaged = CreateAesManaged())
            {
                using (var encryptor = aesManaged.CreateEncryptor(_key, _vector))
                {
                    TransformStreams(inputStream, encryptedStream, encryptor);
                }
            }
        }

        public void PartDecryptStream(Stream encryptedStream, Stream outputStream)
        {
            using (var aesManaged = CreateAesManaged())
            {
                using (var decryptor = aesManaged.CreateDecryptor(_key, _vector))
                {
                    TransformStreams(encryptedStream, outputStream, decryptor);
                }
            }
        }

        private static AesManaged CreateAesManaged()
        {
            var aesManaged = new AesManaged();
            aesManaged.KeySize = 128;
            aesManaged.Padding = PaddingMode.None;

            return aesManaged;
        }

        private static void TransformStreams(Stream inputFileStream, Stream outputFileStream, ICryptoTransform transform)
        {
            using (var cryptoStream = new CryptoStream(outputFileStream, transform, CryptoStreamMode.Write))
            {
                var fileBuffer = new byte[ChunkSize];
                var i = 0;
                int numBytesToRead;
                while ((numBytesToRead = inputFileStream.Read(fileBuffer, 0, ChunkSize)) != 0)
                {
                    if (numBytesToRead == ChunkSize && ((i % 6) == 0))
                    {
                        cryptoStream.Write(fileBuffer, 0, numBytesToRead);
                    }
                    else
                    {
                        outputFileStream.Write(fileBuffer, 0, numBytesToRead);
                    }
                    i++;
                }
            }
        }
    }
}
