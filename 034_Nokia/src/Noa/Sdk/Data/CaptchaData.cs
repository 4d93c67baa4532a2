using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// Specifies CaptchaData
    /// </summary>
    internal class CaptchaData
    {
        /// <summary>
        /// CaptchaId
        /// </summary>
        internal string CaptchaId { get; set; }
        /// <summary>
        /// ImageData
        /// </summary>
        internal byte[] ImageData { get; set; }
        /// <summary>
        /// ImageType
        /// </summary>
        internal string ImageType { get; set; }        
    }
}
