/*
 * Holds the text fields and show-password flags for the sign-in, registration, auto-detect,
 * purchase-confirmation and password-recovery screens. Each setter raises PropertyChanged so bound
 * controls update. For DataContract serialization, the plain password properties are not data
 * members. Their Encrypted counterparts are serialized instead: they encrypt on read and decrypt
 * into the plain property on write, using one static key derived from the device. User names,
 * recovery fields and flags serialize as plain values.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.Noa.Sdk.Core;
using Microsoft.Phone.Info;
using System.Security.Cryptography;

namespace Nokia.Noa.Sdk.UI
{
    /// <summary>
    /// Only properties marked DataMember are serialized. The backing fields and the plain password
    /// properties are left out.
    /// </summary>
    [DataContract]
    public class ViewModel : INotifyPropertyChanged
    {



        #region PrivateVariables

        private String _signInNormalUserField;

        private String _signInNormalPasswordField;

        private String _autoDetectPasswordField;

        private String _registrationUserNameField;

        private String _registrationPasswordField;

        private String _signInUserExistsUserField;

        private String _signInUserExistsPasswordField;

        private Boolean _signInNormalIsShowPasswordEnabled;

        private Boolean _registrationIsShowPasswordEnabled;

        private Boolean _autoDetectIsShowPasswordEnabled;

        private Boolean _signInUserExistsIsShowPasswordEnabled;

        private String _passwordRecoveryEmailField;

        private String _passwordRecoveryMobileField;

        private String _confirmPurchasePasswordField;

        private Boolean _confirmPurchaseIsShowPasswordEnabled;

        /// <summary>
        /// Shared by all instances and set once in the static constructor before any member is
        /// used. Every Encrypted property depends on it.
        /// </summary>
        private static byte[] key;

        #endregion

        #region "Properties"

        [DataMember]
        public String SignInNormalUser
        {
            get
            {
                return _signInNormalUserField;
            }
            set
            {
                _signInNormalUserField = value;
                NotifyPropertyChanged("SignInNormalUser");
            }
        }

        public String SignInNormalPassword
        {
            get
            {
                return _signInNormalPasswordField;
            }
            set
            {
                _signInNormalPasswordField = value;
                NotifyPropertyChanged("SignInNormalPassword");
            }
        }

        /// <summary>
        /// The ciphertext is recomputed from the current plain password on each read. Writing
        /// decrypts through the SignInNormalPassword setter, so PropertyChanged fires for
        /// "SignInNormalPassword". The Encrypted property never raises its own notification.
        /// </summary>
        [DataMember]
        public String SignInNormalPasswordEncrypted
        {
            get
            {
                return NoaCryptor.Encrypt(SignInNormalPassword, key);
            }
            set
            {
                SignInNormalPassword = NoaCryptor.Decrypt(value, key);
            }
        }

        public String ConfirmPurchasePassword
        {
            get
            {
                return _confirmPurchasePasswordField;
            }
            set
            {
                _confirmPurchasePasswordField = value;
                NotifyPropertyChanged("ConfirmPurchasePassword");
            }
        }

        /// <summary>
        /// Same pattern as SignInNormalPasswordEncrypted: it serializes ConfirmPurchasePassword in
        /// encrypted form and restores it through that property's setter.
        /// </summary>
        [DataMember]
        public String ConfirmPurchasePasswordEncrypted
        {
            get
            {
                return NoaCryptor.Encrypt(ConfirmPurchasePassword, key);
            }
            set
            {
                ConfirmPurchasePassword = NoaCryptor.Decrypt(value, key);
            }
        }

        [DataMember]
        public Boolean SignInNormalIsShowPasswordEnabled
        {
            get
            {
                return _signInNormalIsShowPasswordEnabled;
            }
            set
            {
                _signInNormalIsShowPasswordEnabled = value;
                NotifyPropertyChanged("SignInNormalIsShowPasswordEnabled");
            }
        }

        [DataMember]
        public Boolean RegistrationIsShowPasswordEnabled
        {
            get
            {
                return _registrationIsShowPasswordEnabled;
            }
            set
            {
                _registrationIsShowPasswordEnabled = value;
                NotifyPropertyChanged("RegistrationIsShowPasswordEnabled");
            }
        }

        [DataMember]
        public Boolean AutoDetectIsShowPasswordEnabled
        {
            get
            {
                return _autoDetectIsShowPasswordEnabled;
            }
            set
            {
                _autoDetectIsShowPasswordEnabled = value;
                NotifyPropertyChanged("AutoDetectIsShowPasswordEnabled");
            }
        }

        [DataMember]
        public Boolean SignInUserExistsIsShowPasswordEnabled
        {
            get
            {
                return _signInUserExistsIsShowPasswordEnabled;
            }
            set
            {
                _signInUserExistsIsShowPasswordEnabled = value;
                NotifyPropertyChanged("SignInUserExistsIsShowPasswordEnabled");
            }
        }

        [DataMember]
        public Boolean ConfirmPurchaseIsShowPasswordEnabled
        {
            get
            {
                return _confirmPurchaseIsShowPasswordEnabled;
            }
            set
            {
                _confirmPurchaseIsShowPasswordEnabled = value;
                NotifyPropertyChanged("ConfirmPurchaseIsShowPasswordEnabled");
            }
        }

        public String AutoDetectPassword
        {
            get
            {
                return _autoDetectPasswordField;
            }
            set
            {
                _autoDetectPasswordField = value;
                NotifyPropertyChanged("AutoDetectPassword");
            }
        }

        /// <summary>
        /// Encrypted form of AutoDetectPassword. Deserialization writes through the plain setter,
        /// which raises "AutoDetectPassword".
        /// </summary>
        [DataMember]
        public String AutoDetectPasswordEncrypted
        {
            get
            {
                return NoaCryptor.Encrypt(AutoDetectPassword, key);
            }
            set
            {
                AutoDetectPassword = NoaCryptor.Decrypt(value, key);
            }
        }

        [DataMember]
        public String RegistrationUserName
        {
            get
            {
                return _registrationUserNameField;
            }
            set 
            { 
                _registrationUserNameField = value; 
                NotifyPropertyChanged("RegistrationUserName"); 
            }
        }

        public String RegistrationPassword
        {
            get
            {
                return _registrationPasswordField;
            }
            set 
            { 
                _registrationPasswordField = value; 
                NotifyPropertyChanged("RegistrationPassword"); 
            }
        }

        /// <summary>
        /// Encrypted form of RegistrationPassword. Because it is encrypted with a key tied to this
        /// device, data serialized on one device decrypts with the key of the device that reads it.
        /// </summary>
        [DataMember]
        public String RegistrationPasswordEncrypted
        {
            get
            {
                return NoaCryptor.Encrypt(RegistrationPassword, key);
            }
            set
            {
                RegistrationPassword = NoaCryptor.Decrypt(value, key);
            }
        }

        public String SignInUserExistsPassword
        {
            get
            {
                return _signInUserExistsPasswordField;
            }
            set 
            { 
                _signInUserExistsPasswordField = value; 
                NotifyPropertyChanged("SignInUserExistsPassword");
            }
        }

        /// <summary>
        /// Encrypted form of SignInUserExistsPassword, following the same read-encrypt,
        /// write-decrypt path as the other Encrypted properties.
        /// </summary>
        [DataMember]
        public String SignInUserExistsPasswordEncrypted
        {
            get
            {
                return NoaCryptor.Encrypt(SignInUserExistsPassword, key);
            }
            set
            {
                SignInUserExistsPassword = NoaCryptor.Decrypt(value, key);
            }
        }

        [DataMember]
        public String SignInUserExistsUser
        {
            get
            {
                return _signInUserExistsUserField;
            }
            set 
            { 
                _signInUserExistsUserField = value; 
                NotifyPropertyChanged("SignInUserExistsUser");
            }
        }

        /// <summary>
        /// Unlike the password fields, the recovery email and mobile are serialized as plain text.
        /// </summary>
        [DataMember]
        public String PasswordRecoveryEmail
        {
            get
            {
                return _passwordRecoveryEmailField;
            }
            set
            {
                _passwordRecoveryEmailField = value;
                NotifyPropertyChanged("PasswordRecoveryEmail");
            }
        }

        [DataMember]
        public String PasswordRecoveryMobile
        {
            get
            {
                return _passwordRecoveryMobileField;
            }
            set
            {
                _passwordRecoveryMobileField = value;
                NotifyPropertyChanged("PasswordRecoveryMobile");
            }
        }

        #endregion

        /// <summary>
        /// Derives the key as SHA-1 of the UTF-16 bytes of the Base64 text of the device's unique
        /// ID, giving a 20-byte key. For a 20-byte ID, that is 28 Base64 characters, or 56 bytes
        /// hashed. If the value is not a byte array, the `as` yields null and
        /// Convert.ToBase64String throws, so the type fails to initialize.
        /// </summary>
        static ViewModel()
        {
            string encodedData = Convert.ToBase64String(DeviceExtendedProperties.GetValue("DeviceUniqueId") as byte[]);
            byte[] deviceId = System.Text.Encoding.Unicode.GetBytes(encodedData);            
            using (SHA1 sha1Hash = new SHA1Managed())
            {
                key = sha1Hash.ComputeHash(deviceId);
            }            
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised by every setter with the property's name, except the Encrypted properties, which
        /// rely on their plain counterparts.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. Otherwise it raises the event synchronously on
        /// the calling thread.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
