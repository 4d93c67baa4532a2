using System;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// This class contains store service details. These are used in OPE Authentication.
    /// </summary>
    public class ServiceDetails
    {
        /// <summary>
        /// OPE Consumer Key
        /// </summary>
        public String ConsumerKey{ get; set; }
       
        /// <summary>
        /// OPE Consumer Secret
        /// </summary>
        public String ConsumerSecret { get; set; }

        /// <summary>
        /// Store service Id
        /// </summary>
        public String ServiceId { get; set; }
    }
}
