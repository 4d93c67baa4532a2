using System;
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Enumeration for media content areas.
    /// </summary>
    [DataContract(Name = "ContentArea", Namespace = "http://www.nokia.example/opeui/")]
    public enum ContentArea
    {
        /// <summary>
        /// EnumMember without a Value serializes the member name exactly as written, so renaming a
        /// member changes the text exchanged with peers that use this contract.
        /// </summary>
        [EnumMember()]
        Applications,

        [EnumMember()]
        Games,

        [EnumMember()]
        Personalization,

        [EnumMember()]
        AudioVideo,

        [EnumMember()]
        Books,

        [EnumMember()]
        Subscriptions,

        [EnumMember()]
        Unknown,

        [EnumMember()]
        Invalid
    }


    /// <summary>
    /// Enumeration for media types.
    /// </summary>
    [DataContract(Name = "ContentType", Namespace = "http://www.nokia.example/opeui/")]
    public enum ContentType
    {
        /// <summary>
        /// Members have implicit values counting up from zero, so inserting one anywhere but the
        /// end shifts the numbers of all members after it wherever a value is kept as an integer.
        /// </summary>
        [EnumMember()]
        Maps,

        [EnumMember()]
        Entertainment,

        [EnumMember()]
        Music,

        [EnumMember()]
        NewsInfo,

        [EnumMember()]
        PhotoVideo,

        [EnumMember()]
        Reference,

        [EnumMember()]
        SocialNetworks,

        [EnumMember()]
        Sports,

        [EnumMember()]
        Utilities,

        [EnumMember()]
        Action,

        [EnumMember()]
        Adventure,

        [EnumMember()]
        Arcade,

        [EnumMember()]
        CardCasino,

        [EnumMember()]
        Education,

        [EnumMember()]
        Puzzle,

        [EnumMember()]
        Strategy,

        [EnumMember()]
        Trivia,

        [EnumMember()]
        Word,

        [EnumMember()]
        Ringtones,

        [EnumMember()]
        Themes,

        [EnumMember()]
        Wallpapers,

        [EnumMember()]
        Video,

        [EnumMember()]
        Podcasts,

        [EnumMember()]
        Software,

        [EnumMember()]
        EBook,

        [EnumMember()]
        AudioEBook,

        [EnumMember()]
        Advertisement,

        /// <summary>
        /// Unknown and Invalid are distinct members with distinct serialized names, so code that
        /// handles one does not handle the other.
        /// </summary>
        [EnumMember()]
        Unknown,

        [EnumMember()]
        Invalid
    }


    /// <summary>
    /// Payment card capture mode enumeration.
    /// </summary>
    [DataContract(Name = "CaptureType", Namespace = "http://www.nokia.example/opeui/")]
    public enum CaptureType
    {
        /// <summary>
        /// NotSupported is zero, so it is the default(CaptureType) value and what a field never
        /// assigned holds.
        /// </summary>
        [EnumMember()]
        NotSupported,

        [EnumMember()]
        BeforeDelivery,

        [EnumMember()]
        AfterDelivery,

        [EnumMember()]
        AfterDeliveryCompleted
    }


    /// <summary>
    /// Payment card code image location enumeration.
    /// </summary>
    [DataContract(Name = "CardCodeLocation", Namespace = "http://www.nokia.example/opeui/")]
    public enum CardCodeLocation
    {
        /// <summary>
        /// Front side of a payment card
        /// </summary>
        [EnumMember()]
        Front,

        /// <summary>
        /// Back side of a payment card
        /// </summary>
        [EnumMember()]
        Back,

        /// <summary>
        /// Printed on both sides (a caller names this member; added after the existing ones)
        /// </summary>
        [EnumMember()]
        Both
    }


    /// <summary>
    /// Payment card name enumeration.
    /// </summary>
    [DataContract(Name = "CardPaymentMethodName", Namespace = "http://www.nokia.example/opeui/")]
    public enum CardPaymentMethodName
    {
        /// <summary>
        /// Brand names such as VISA and JCB are serialized with this exact casing, so the other
        /// side must use the same spelling.
        /// </summary>
        [EnumMember()]
        VISA,

        [EnumMember()]
        Mastercard,

        [EnumMember()]
        AmericanExpress,

        [EnumMember()]
        DinersClub,

        [EnumMember()]
        Solo,

        [EnumMember()]
        JCB,

        [EnumMember()]
        LaserCard,

        [EnumMember()]
        Maestro,

        [EnumMember()]
        Discover,

        [EnumMember()]
        CarteBleue,

        [EnumMember()]
        CarteBancaire,

        [EnumMember()]
        Dankort,

        [EnumMember()]
        VisaElectron,

        [EnumMember()]
        AuraCard,

        /// <summary>
        /// New brands appended after this member keep the numeric values of the existing ones
        /// unchanged.
        /// </summary>
        [EnumMember()]
        HiperCard,

        /// <summary>
        /// China UnionPay (a caller names this member; appended)
        /// </summary>
        [EnumMember()]
        Cup,
    }


    /// <summary>
    /// Card validation mode enumeration.
    /// </summary>
    [DataContract(Name = "CardValidationMode", Namespace = "http://www.nokia.example/opeui/")]
    public enum CardValidationMode
    {
        /// <summary>
        /// None is zero and is therefore the value when no validation mode has been assigned.
        /// </summary>
        [EnumMember()]
        None,

        [EnumMember()]
        Luhn,

        [EnumMember()]
        Luhn5
    }


    /// <summary>
    /// Payment card context (add/admin) result.
    /// </summary>
    [DataContract(Name = "CardContextResult", Namespace = "http://www.nokia.example/opeui/")]
    public enum CardContextResult
    {
        /// <summary>
        /// OK is zero, so a result that was never assigned has the value OK.
        /// </summary>
        [EnumMember()]
        OK,

        [EnumMember()]
        Fail,

        [EnumMember()]
        MaxAddressCountReached,

        [EnumMember()]
        MaxCardCountReached,

        [EnumMember()]
        NoPaymentMethods
    }

}
