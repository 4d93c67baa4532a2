// Stand-in for Windows.System.Profile.HardwareIdentification (Windows Runtime): the stand-in device's
// hardware id is a random value made once and kept in Device/hardware.id under the data folder (see
// ApplicationData); a package's token id is a SHA-256 of it and the package name, so it is the same
// for one app on one device and differs between apps.
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.Text;
using Windows.ApplicationModel;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.System.Profile
{
    public static class HardwareIdentification
    {
        private static readonly object Lock = new object();

        public static HardwareToken GetPackageSpecificToken(IBuffer nonce)
        {
            byte[] device = DeviceId();
            byte[] package = Encoding.UTF8.GetBytes(Package.Current.Id.Name);
            var input = new byte[device.Length + package.Length];
            device.CopyTo(input, 0);
            package.CopyTo(input, device.Length);
            byte[] id = SHA256.HashData(input);

            // The signature covers the id and the caller's nonce, keyed by the device id.
            byte[] signed = new byte[id.Length + (nonce == null ? 0 : (int)nonce.Length)];
            id.CopyTo(signed, 0);
            if (nonce != null)
            {
                nonce.ToArray().CopyTo(signed, id.Length);
            }

            byte[] signature = HMACSHA256.HashData(device, signed);
            return new HardwareToken(id.AsBuffer(), signature.AsBuffer(), new byte[0].AsBuffer());
        }

        internal static byte[] DeviceId()
        {
            lock (Lock)
            {
                string path = Path.Combine(ApplicationData.Current.RootPath, "Device", "hardware.id");
                if (File.Exists(path))
                {
                    return File.ReadAllBytes(path);
                }

                Directory.CreateDirectory(Path.GetDirectoryName(path));
                byte[] id = RandomNumberGenerator.GetBytes(16);
                File.WriteAllBytes(path, id);
                return id;
            }
        }
    }
}
