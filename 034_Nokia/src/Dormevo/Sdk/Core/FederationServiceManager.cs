using System;
using System.Collections.Generic;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using PartnerAuthenticationResponseData = Nokia.Noa.Sdk.Data.SerializationClasses.PartnerAuthenticationResponseData;

namespace Nokia.Dormevo.Sdk.Core
{
    /// <summary>
    /// Service Manager class. This class exposes the interface for Federation flow
    /// It also manages the underlying objects, most importantly PartnerAuthentication.
    /// </summary>
    internal class FederationServiceManager
    {
        #region Private Fields

        /// <summary>
        /// Detemines the separator between multiple credential key-value pairs, similar to
        /// the one used in Android, see "IdentityAgent.java"
        /// Used for the string object obtained from IToken2.serializeToString() -method
        /// </summary>
        private const string CredSep = ",[],"; 

        /// <summary>
        /// PartnerAuthenticationResponseData - holds login and integration status for partner account
        /// </summary>
        private PartnerAuthenticationResponseData _partnerData;

        #region Event Handlers


        /// <summary>
        /// Event for Authentication events.
        /// </summary>
        private event NoaGenericResponseHandler _partnerAuthenticationComplete;

        /// <summary>
        /// Event for CreateShadowAccount events.
        /// </summary>
        private event NoaAuthenticationHandler _shadowAccountCreationComplete;

        /// <summary>
        /// Event for LinkWithNokiaAccount events
        /// </summary>
        private event NoaAuthenticationHandler _accountLinkingComplete;


        /// <summary>
        /// Partner Id of the partner who has authenticated the sign in
        /// </summary>
        private string _partnerId = string.Empty; 
        /// <summary>
        /// Name of the signed in partner
        /// </summary>
        private string _partnerName = string.Empty; 


        /// <summary>
        /// Event when the Authentication with partner identity provider succeeds.
        /// </summary>
        internal event NoaGenericResponseHandler PartnerAuthenticationComplete
        {
            add
            {
                _partnerAuthenticationComplete += value;
            }
            remove
            {
                _partnerAuthenticationComplete -= value;
            }
        }

        /// <summary>
        /// Event when the Client wants to create a Shadow Dormevo Account.
        /// </summary>
        internal event NoaAuthenticationHandler ShadowAccountCreationComplete
        {
            add
            {
                _shadowAccountCreationComplete += value;
            }
            remove
            {
                _shadowAccountCreationComplete -= value;
            }
        }

        /// <summary>
        /// Event which would be trigerred when the Service manager is completes linking of 
        /// an external account with an existing valid Nokia account. If linking is successful
        /// the event would be fired with NO error.
        /// </summary>
        internal event NoaAuthenticationHandler AccountLinkingComplete
        {
            add
            {
                _accountLinkingComplete += value;
            }

            remove
            {
                _accountLinkingComplete -= value;
            }
        }

        /// <summary>
        /// Account information from Nokia services
        /// </summary>
        internal Account AccountInfo
        {
            get
            {
                if ((_partnerData != null) && (_partnerData.NokiaAccountProfile != null))
                {
                    return _partnerData.NokiaAccountProfile;
                }
                return null;
            }
        }

        /// <summary>
        /// Boolean flagt that signifies whether or not a Nokia account exists
        /// </summary>
        internal bool NokiaAccountExists
        {
            get
            {
                if (_partnerData != null)
                {
                    return _partnerData.NokiaAccountExists;
                }
                
                // This throws until an authentication response has been stored, so read it only
                // after PartnerAuthenticationComplete.
                throw new InvalidOperationException("Operation cannot be completed");
            }
        }

        /// <summary>
        /// Information about external partner
        /// </summary>
        internal PartnerProfileData PartnerInfo
        {
            get
            {
                if ((_partnerData != null) && (_partnerData.PartnerProfile != null))
                {
                    return _partnerData.PartnerProfile;
                }
                return null;
            }
        }

        /// <summary>
        /// Partner Id of the signin partner
        /// </summary>
        internal string PartnerId
        {
            get
            {
                return _partnerId;
            }
        }

        /// <summary>
        /// Partner Name of the signin partner
        /// </summary>
        internal string PartnerName
        {
            get
            {
                return _partnerName;
            }
        }

        #endregion

        #endregion


        #region Internal Methods

        /// <summary>
        /// Authenticates with external partner. Validates the partner account against Nokia.
        /// If successful partner profile is fetched.
        /// </summary>
        /// <param name="partnerId">Partner Id of the account</param>
        /// <param name="partnerName">Name of the external partner. For display purpose</param>
        /// <param name="user">user id</param>
        /// <param name="password">password for the user id</param>
        /// <param name="partnerInfo">Information about partner which can be used to fetch the profile. Sent as out-of-band data.</param>
        internal void AuthenticateWithPartner(string partnerId, string partnerName, string user, string password, List<KeyValuePair<string, string>> partnerInfo)
        {
            // These are stored before sign-in completes, so PartnerId and PartnerName reflect the
            // latest attempt even if it fails.
            _partnerId = partnerId;
            _partnerName = partnerName;

            // A new PartnerAuthentication is created for each call, so handlers never build up
            // across attempts.
            PartnerAuthentication partner = new PartnerAuthentication();
            // _partnerData is overwritten on every response, including errors. After a failed
            // attempt it may be null and the account operations below will throw.
            partner.PartnerAuthenticationResponse += (error, data) =>
                {
                    //// save the partnerdata as part of the object
                    _partnerData = data;

                    if (_partnerAuthenticationComplete != null)
                    {
                        // Only the error is forwarded. Callers read the results through
                        // AccountInfo, PartnerInfo and NokiaAccountExists.
                        _partnerAuthenticationComplete(error);
                    }
                };
            partner.SignIn(partnerId, user, password, partnerInfo);
        }

        /// <summary>
        /// Creates a Shadow account. Logs in with partner credentials using the OAuth token.
        /// At this time a Partner account is a valid Nokia account. A sign out is performed
        /// partner user is logged out for DormeVo SDK
        /// </summary>
        /// <param name="marketingConsent">Marketing opt-ins</param>
        internal void CreateShadowAccount(MarketingUserOptionsData marketingConsent)
        {
            // Preconditions: a prior authentication response with a partner profile and an
            // external token key. The profile email is not checked here, unlike in linking.
            if (!string.IsNullOrEmpty(_partnerId) && (_partnerData != null) &&
                (_partnerData.PartnerProfile != null) &&
                !string.IsNullOrEmpty(_partnerData.ExternalTokenKey))
            {
                PartnerRegistrationWithNoA linkInfo = new PartnerRegistrationWithNoA();
                
                //// Map Partner data to user info for Shadow Registration
                UserInfo userInfo = new UserInfo
                {
                    email = _partnerData.PartnerProfile.Email,
                    firstName =_partnerData.PartnerProfile.FirstName,
                    lastName = _partnerData.PartnerProfile.LastName,
                    language = _partnerData.PartnerProfile .Language ,
                    gender=_partnerData.PartnerProfile .Gender != null ? _partnerData.PartnerProfile .Gender .ToLower () : null
                };

                linkInfo.PartnerRegistrationWithNoAComplete += (error, account) =>
                    {
                        if (_shadowAccountCreationComplete != null)
                        {
                            _shadowAccountCreationComplete(error, account);
                        }
                    };

                try
                {
                    // The partner's external token key is what ties the new account to the partner
                    // identity.
                    linkInfo.CreateShadowAccount(_partnerId, _partnerData.ExternalTokenKey, userInfo,marketingConsent);
                }
                catch (ArgumentNullException e)
                {
                    // The exception is rethrown with the full text of the original as its
                    // parameter name. The original stack is not preserved as an inner exception.
                    throw new ArgumentNullException(e.ToString());
                }
            }
            else
            {
                throw new InvalidOperationException("Operation cannot be completed");
            }
        }

        
         
        /// <summary>
        /// Method to start the Account linking of external account with Nokia Account
        /// using the validator that was used by the partner to request for signup validation from Nokia.
        /// </summary>
        /// <param name="validator">validator token</param>
         
        internal void LinkWithNokiaAccount(string validator) 
        {
            // Linking needs a validator, a partner id, a stored profile with a non-empty email,
            // and an external token key. If any is missing it throws instead of raising the event.
            if (!string.IsNullOrEmpty(validator) && (!string.IsNullOrEmpty(_partnerId)) &&
                (_partnerData != null) && _partnerData.PartnerProfile != null &&
                !string.IsNullOrEmpty(_partnerData.PartnerProfile.Email) &&
                !string.IsNullOrEmpty(_partnerData.ExternalTokenKey))
            {
                PartnerRegistrationWithNoA linkInfo = new PartnerRegistrationWithNoA();
                // A fresh registration object is created per call, so each link attempt raises
                // AccountLinkingComplete at most once through this handler.
                linkInfo.PartnerRegistrationWithNoAComplete += (error, account) =>
                    {
                        if (_accountLinkingComplete != null)
                        {
                            _accountLinkingComplete(error, account);
                        }
                    };
                try
                {
                    // The partner profile's email identifies the account to link to, alongside the
                    // validator.
                    linkInfo.LinkWithNoa(_partnerId, _partnerData.ExternalTokenKey, validator, _partnerData.PartnerProfile.Email);
                }
                catch (ArgumentNullException e)
                {
                    throw new ArgumentNullException(e.ToString());
                }
            }
            else
            {
                throw new InvalidOperationException("Operation cannot be completed");
            }
        }
        #endregion

    }
}
