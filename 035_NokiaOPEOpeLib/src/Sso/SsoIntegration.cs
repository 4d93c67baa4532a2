/*
 * Abstract base for the sign-on layer. It holds the signed-in user's profile fields as XML
 * elements and declares the operations an implementation must supply: OAuth header creation,
 * sign-in state checks, re-authentication and terms and policy URL retrieval. The request builders
 * call CreateOAuthHeader through SessionData to sign their requests. Derived classes raise the two
 * events through OnSignIn and OnUrlsRetrieved, which post handler calls to the UI dispatcher
 * instead of running them inline.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;

#endregion

namespace Nokia.OPE.OpeLib.Sso
{
    [XmlRoot]
    public abstract class SsoIntegration
    {
        /// <summary>
        /// Handlers receive no data, so any result has to be read from this object's properties.
        /// </summary>
        public delegate void SsoResponseHandler();

        /// <summary>
        /// Backing delegates for the two events; each is null while no handler is attached.
        /// </summary>
        private SsoResponseHandler _signInEventEvent;
        private SsoResponseHandler _urlsRetrievedEvent;

        [XmlElement]
        public string Email { get; set; }

        [XmlElement]
        public bool? EmailVerified { get; set; }

        [XmlElement]
        public string Mobile { get; set; }

        [XmlElement]
        public bool? MobileVerified { get; set; }

        [XmlElement]
        public string PrivacyPolicyUrl { get; set; }

        [XmlElement]
        public string TermsOfServiceUrl { get; set; }

        [XmlElement]
        public DateTime? TokenExpiry { get; set; }

        [XmlElement]
        public string UserId { get; set; }

        [XmlElement]
        public string UserName { get; set; }

        /// <summary>
        /// RequestBuilder passes the URI, the method and the serialized XML body entries, and uses
        /// the returned string as the request's authorization header.
        /// </summary>
        public abstract string CreateOAuthHeader(Uri requestUri, string httpMethod, string realm,
                                                 KeyValuePair<string, string>[] postValues);

        public abstract string CreateOAuthHeader(Uri requestUri, string httpMethod, string realm,
                                                 KeyValuePair<string, string>[] postValues, string consumerKey, string consumerSecret);

        public abstract bool IsManualAuthenticationTimeout(long? timeoutInMilliseconds);

        public abstract bool IsSignedIn();

        public abstract bool IsStale();

        public abstract void ReAuth();

        /// <summary>
        ///   Retrieves the terms and policy Urls for use in authentication.
        /// </summary>
        public abstract void RetrieveTermsAndPolicyUrls(string country, string language);

        public abstract void SignIn();

        /// <summary>
        ///   Fired when the sign-in event has occurred.
        /// </summary>
        public event SsoResponseHandler SignInEvent
        {
            add
            {
                // Lock-free subscribe: combine the handler with a snapshot of the field and store
                // the result only if the field still equals that snapshot. If another thread
                // changed the field meanwhile, CompareExchange returns the newer value and the
                // loop retries with it, so a concurrent add or remove is not lost.
                SsoResponseHandler previous;
                SsoResponseHandler current = _signInEventEvent;
                do
                {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref _signInEventEvent,
                                                                           (SsoResponseHandler)
                                                                           Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                // This uses the same retry loop as add, with Delegate.Remove. Removing a handler
                // that was never added leaves the list unchanged, and removing the last one sets
                // the field back to null.
                SsoResponseHandler previous;
                SsoResponseHandler current = _signInEventEvent;
                do
                {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref _signInEventEvent,
                                                                           (SsoResponseHandler)
                                                                           Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        ///   Fired when the terms and policy urls are retrieved.
        /// </summary>
        public event SsoResponseHandler UrlsRetrievedEvent
        {
            add
            {
                SsoResponseHandler previous;
                SsoResponseHandler current = _urlsRetrievedEvent;
                do
                {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref _urlsRetrievedEvent,
                                                                           (SsoResponseHandler)
                                                                           Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                SsoResponseHandler previous;
                SsoResponseHandler current = _urlsRetrievedEvent;
                do
                {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref _urlsRetrievedEvent,
                                                                           (SsoResponseHandler)
                                                                           Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        protected virtual void OnSignIn()
        {
            // The field is copied to a local so the null check and the later call see the same
            // delegate, even if another thread removes a handler in between.
            SsoResponseHandler handler = _signInEventEvent;
            // BeginInvoke queues the call on the dispatcher and returns at once. Handlers
            // therefore run later on the UI thread, and any exception they throw surfaces there,
            // not in the caller.
            if (handler != null)
                Deployment.Current.Dispatcher.BeginInvoke(() => handler());
        }

        protected virtual void OnUrlsRetrieved()
        {
            SsoResponseHandler handler = _urlsRetrievedEvent;
            if (handler != null)
                Deployment.Current.Dispatcher.BeginInvoke(() => handler());
        }
    }
}
