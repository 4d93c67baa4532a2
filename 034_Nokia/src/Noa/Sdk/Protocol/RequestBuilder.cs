using System;

namespace Nokia.Noa.Sdk.Protocol
{
    /// <summary>
    /// Derived requests supply the HTTP method, authorization header and address; this base holds
    /// only the OAuth helper.
    /// </summary>
    internal abstract class RequestBuilder
    {                 
        #region METHODS 
         /// <summary>
        /// Return HttpMethod for derived class
        /// </summary>
        internal abstract string HttpMethod();
        /// <summary>
        /// Method to provide Auth Header.
        /// Derived classes may need to modify value
        /// </summary>
        internal abstract string GetAuthHeader();
        /// <summary>
        /// Gets URI in question
        /// </summary>
        internal abstract Uri RestUri();       
        #endregion
       #region FIELDS
        /// <summary>
        /// Each request instance gets its own helper when constructed.
        /// </summary>
        protected OAuthHelper m_AuthHelper = new OAuthHelper();
        #endregion
    }
}
