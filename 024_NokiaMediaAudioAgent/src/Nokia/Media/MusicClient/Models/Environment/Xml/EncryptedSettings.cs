/*
 * Settings classes whose string values are fetched lazily through Decrypt on a shared base class.
 * Each property getter passes its own name through CallerMemberName. Decrypt returns the
 * LocalSettings value keyed by the concrete class name and that property name. Each value is
 * cached in a backing field after the first non-empty read.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    /// <summary>
    /// GetType().Name gives the subclass name, so NotificationsSettings.AuthenticatedPush looks up
    /// ("NotificationsSettings", "AuthenticatedPush").
    /// </summary>
    public class EncryptedSettingsBase
    {
        // Decrypt encrypted data using the same iv and key constants as the encryption process

        #region Protected Methods

        protected string Decrypt(string encryptedData, [System.Runtime.CompilerServices.CallerMemberName] string settingName = null)
        {
            // The packaged values are not decoded on this machine: each setting comes from this machine's own
            // configuration (LocalSettings), empty when it supplies none.
            return LocalSettings.Get(this.GetType().Name, settingName);
            var keyConstant = new System.Guid("00000000-0000-0000-0000-000000000000").ToByteArray();
            var ivConstant = new System.Guid("00000000-0000-0000-0000-000000000001").ToByteArray();
            var text = string.Empty;

            var key = new byte[16];
            for (var i = 0; i < 16; i++)
            {
                key[i] = keyConstant[i];
            }

            try
            {
                using (var csp = new AesManaged())
                {
                    csp.Key = key;
                    csp.IV = ivConstant;
                    var decryptor = csp.CreateDecryptor(csp.Key, csp.IV);

                    using (var msDecrypt = new MemoryStream(System.Convert.FromBase64String(encryptedData)))
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    using (var srDecrypt = new StreamReader(csDecrypt))
                    {
                        var charBuffer = new char[4096];
                        var sb = new StringBuilder();
                        int read;
                        while ((read = srDecrypt.Read(charBuffer, 0, 4096)) != 0)
                        {
                            sb.Append(charBuffer, 0, read);
                        }

                        text = sb.ToString();
                    }
                }
            }
            catch (System.Exception)
            {
                // decryption failures yield an empty string
            }
            return text;
        }

        #endregion Protected Methods
    }

    public sealed class NotificationsSettings : EncryptedSettingsBase, INotificationsSettings
    {
        /// <summary>
        /// Cache for the looked-up value; it stays null or empty until a lookup returns text.
        /// </summary>
        private string _authenticatedPush;

        public string AuthenticatedPush
        {
            get
            {
                // Only non-empty results are cached, so an empty value is looked up again on every
                // read.
                if (string.IsNullOrEmpty(_authenticatedPush))
                {
                    // No settingName is passed, so the compiler supplies "AuthenticatedPush" as
                    // the key.
                    _authenticatedPush = Decrypt("#replaceme#");
                }
                return _authenticatedPush;
            }
        }
    }

    public sealed class SurveysSettings : EncryptedSettingsBase, ISurveysSettings
    {
        private string _playMe;

        public string PlayMe
        {
            get
            {
                // Same lazy rule: the lookup uses ("SurveysSettings", "PlayMe") and repeats until
                // it returns non-empty text.
                if (string.IsNullOrEmpty(_playMe))
                {
                    _playMe = Decrypt("#replaceme#");
                }
                return _playMe;
            }
        }
    }
}
