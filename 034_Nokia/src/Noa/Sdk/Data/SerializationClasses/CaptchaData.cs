using System;
using System.Runtime.Serialization;


namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Holds the result of the GET /captchas.xml call used for generating a CAPTCHA image.</para>
    /// </summary>
    [DataContract(Name = "captchaCreationResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class CaptchaData
    {
        /// <summary>
        /// <para>Captcha ID</para>
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        internal string captchaId { get; set; }

        /// <summary>
        /// <para>Image format</para>
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        internal string imageType { get; set; }

        //string vaiable to collect the Image
        private string _imageDataString;

        /// <summary>
        /// <para>
        /// Image encoded in Base64
        /// </para>
        /// </summary>
        [DataMember(Order = 3, IsRequired = true, Name = "imageData")]
        internal string ImageDataString
        {
            get { return _imageDataString; }
            set { _imageDataString = value; }
        }

        /// <summary>
        /// <para>Returns the CAPTCHA Image</para>
        /// </summary>
        internal byte[] ImageData
        {
            get
            {
                // Convert.FromBase64String runs on every read and returns a new array each time,
                // so cache the result if it is used repeatedly. A null string throws
                // ArgumentNullException and malformed Base64 throws FormatException.
                return Convert.FromBase64String(ImageDataString);
            }
        }
    }
}
