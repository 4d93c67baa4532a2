/*
 * Deserializes a captcha creation response whose image arrives as a Base64 string. All three wire
 * members are required, and ImageData decodes the string again on every read.
 */
using System;
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Name = "captchaCreationResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class CaptchaResponse
    {
        private string _imageDataString;

        [DataMember(Order = 1, IsRequired = true)]
        internal string captchaId { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        internal string imageType { get; set; }

        [DataMember(Name = "imageData", Order = 3, IsRequired = true)]
        internal string ImageDataString
        {
            get { return _imageDataString; }
            set
            {
                _imageDataString = value;
            }
        }

        internal byte[] ImageData
        {
            get
            {
                // Throws FormatException when the text is not valid Base64, and
                // ArgumentNullException when it is null.
                return Convert.FromBase64String(ImageDataString);
            }
        }
    }
}
