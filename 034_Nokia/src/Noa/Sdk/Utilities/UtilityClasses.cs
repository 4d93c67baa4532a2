/*
 * Defines internal enums shared by the sign-in UI and its data layer: the screens it can show, the
 * text field kinds, the reasons for a password prompt, and the partner authentication state that
 * FederationResponseHandler carries. ConsentType and NoAType are data contracts whose members map
 * to wire strings through EnumMember. The serialized text, not the member name, is therefore what
 * must match the server.
 */
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Microsoft.Phone.Info;
using Windows.Networking.Connectivity;
using System.Resources;
using Nokia.Noa.Sdk.Localization;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Members take their numeric values from their order, so inserting one shifts the value of
    /// every later member.
    /// </summary>
    internal enum NoaUiInternal
    {
        AllPurposeScreen,
        SignInNormal,
        WeCare,
        CreateAccount,
        SignInUserExists,
        ConfirmPassword,
        RecoverPassword,
        LandingScreen,
        ShadowAccountConsentPage,
        IdpSignInNormal,
        LinkAccountPage,
        AccountManagement,
        UpdatePassword,
        ReAuthentication,
        TermsUpdate,
        IDPGatheringScreen,
        PasswordValidationPage,
        WebFlow,
        // The screens of the first-time-use sign-in UI (Nokia.Dormevo.Sdk.UI.ContainerPage).
        FTUSignInAutoDetect,
        FTUSignInNormal,
        ServiceSignInNormal,
        FTUCreateAccount,
        FTUSignInUserExists,
        PasswordRecoveryPage,
        // The screens of the Windows (WinRT) sign-in UI (Nokia.Noa.Sdk.Core.ViewContainer).
        SplashScreen,
        ErrorScreen,
        IdpSignInUi,
        IdpWebUi,
        LinkAccountUi,
        ShadowAccountUi,
        ReauthScreen,
        ConfirmUser,
        UserExists,
        Captcha
    }
    
    
    internal enum TextType
    {
        Email,
        Password
    }


    internal enum ConfirmPasswordState
    {
        ConfirmPassword,
        UpdatePassword,
        AccountManagement,
        ReAuthentication
    }


    
    /// <summary>
    /// Passed with each FederationResponseHandler call; None is the default value, zero.
    /// </summary>
    internal enum PartnerAuthenticationState
    {
        None,
        ShadowAccount,
        LinkAccount
    }


    /// <summary>
    /// The contract name and namespace appear in serialized data, so renaming either one changes
    /// what the serializer reads and writes.
    /// </summary>
    [DataContract(Name = "consentQueryVariant", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal enum ConsentType
    {
        [EnumMember(Value = "implicit")]
        Implicit,

        [EnumMember(Value = "pre-ticked")]
        Preticked,

        [EnumMember(Value = "un-ticked")]
        Unticked,

        [EnumMember(Value = "untickedwithcopytext")]
        Untickedwithcopytext,

        /// <summary>Marketing consent is passed through from the host application.</summary>
        PASSTHROUGH,

        /// <summary>No consent variant known yet.</summary>
        ConsentTypeNone,

        // The names the first-time-use screens and the consent query parser use for the variants.
        IMPLICIT = Implicit,
        /// <summary>
        /// Aliases share the values above, so PRETICKED equals Preticked, and a switch cannot list
        /// both as separate cases.
        /// </summary>
        PRETICKED = Preticked,
        UNTICKED = Unticked,
        UNTICKEDWITHCOPYTEXT = Untickedwithcopytext,
        NoSelection = ConsentTypeNone,
        Unknown = ConsentTypeNone
    }


    /// <summary>
    /// EnumMember values "normal" and "shadow" are the strings exchanged for the two account types.
    /// </summary>
    [DataContract(Name = "accountType", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal enum NoAType
    {
        [EnumMember(Value = "normal")]
        Normal,

        [EnumMember(Value = "shadow")]
        Shadow
    }
    
}
