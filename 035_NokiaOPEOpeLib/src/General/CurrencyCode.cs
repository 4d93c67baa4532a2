/*
 * Lists currency codes as an enum that the data contract serializer exchanges by name under the
 * opeui namespace. Each member's identifier, or its EnumMember Value where one is set, is the
 * exact string written and accepted. Numeric values come only from declaration order: they start
 * at zero for AED and rise by one per member. The first run is alphabetical, and a second run from
 * CYP to ZWD follows ZWL. Renaming a member or changing its Value changes the contract, while
 * reordering members changes only their integers.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Defines the CurrencyCode enum
    /// </summary>
    [DataContract(Name = "CurrencyCode", Namespace = "http://www.nokia.com/opeui/")]
    public enum CurrencyCode { 
        
        /// <summary>
        /// AED is the first member, so it has the value 0. It is also what default(CurrencyCode)
        /// and any unset CurrencyCode field hold, and a zero read from storage or cast from an int
        /// maps here.
        /// </summary>
        [EnumMember] 
        AED,
        
        /// <summary>
        /// Each member's integer is its zero-based position: AFN is 1, ALL is 2, and so on. The
        /// serializer ignores these numbers, but any code that stores or casts the integer depends
        /// on this order staying fixed.
        /// </summary>
        [EnumMember] 
        AFN,
        
        [EnumMember] 
        ALL,
        
        [EnumMember] 
        AMD,
        
        [EnumMember] 
        ANG,
        
        [EnumMember] 
        AOA,
        
        [EnumMember] 
        ARS,
        
        [EnumMember] 
        AUD,
        
        [EnumMember] 
        AWG,
        
        [EnumMember] 
        AZN,
        
        [EnumMember] 
        BAM,
        
        [EnumMember] 
        BBD,
        
        [EnumMember] 
        BDT,
        
        [EnumMember] 
        BGN,
        
        [EnumMember] 
        BHD,
        
        [EnumMember] 
        BIF,
        
        [EnumMember] 
        BMD,
        
        [EnumMember] 
        BND,
        
        [EnumMember] 
        BOB,
        
        [EnumMember] 
        BOV,
        
        [EnumMember] 
        BRL,
        
        [EnumMember] 
        BSD,
        
        [EnumMember] 
        BTN,
        
        [EnumMember] 
        BWP,
        
        [EnumMember] 
        BYR,
        
        [EnumMember] 
        BZD,
        
        [EnumMember] 
        CAD,
        
        [EnumMember] 
        CDF,
        
        [EnumMember] 
        CHE,
        
        [EnumMember] 
        CHF,
        
        [EnumMember] 
        CHW,
        
        [EnumMember] 
        CLF,
        
        [EnumMember] 
        CLP,
        
        [EnumMember] 
        CNY,
        
        [EnumMember] 
        COP,
        
        [EnumMember] 
        COU,
        
        [EnumMember] 
        CRC,
        
        [EnumMember] 
        CUC,
        
        [EnumMember] 
        CUP,
        
        [EnumMember] 
        CVE,
        
        [EnumMember] 
        CZK,
        
        [EnumMember] 
        DJF,
        
        [EnumMember] 
        DKK,
        
        [EnumMember] 
        DOP,
        
        [EnumMember] 
        DZD,
        
        [EnumMember] 
        EGP,
        
        [EnumMember] 
        ERN,
        
        [EnumMember] 
        ETB,
        
        [EnumMember] 
        EUR,
        
        [EnumMember] 
        FJD,
        
        [EnumMember] 
        FKP,
        
        [EnumMember] 
        GBP,
        
        [EnumMember] 
        GEL,
        
        [EnumMember] 
        GHS,
        
        [EnumMember] 
        GIP,
        
        [EnumMember] 
        GMD,
        
        [EnumMember] 
        GNF,
        
        [EnumMember] 
        GTQ,
        
        [EnumMember] 
        GYD,
        
        [EnumMember] 
        HKD,
        
        [EnumMember] 
        HNL,
        
        [EnumMember] 
        HRK,
        
        [EnumMember] 
        HTG,
        
        [EnumMember] 
        HUF,
        
        [EnumMember] 
        IDR,
        
        [EnumMember] 
        ILS,
        
        [EnumMember] 
        INR,
        
        [EnumMember] 
        IQD,
        
        [EnumMember] 
        IRR,
        
        [EnumMember] 
        ISK,
        
        [EnumMember] 
        JMD,
        
        [EnumMember] 
        JOD,
        
        [EnumMember] 
        JPY,
        
        [EnumMember] 
        KES,
        
        [EnumMember] 
        KGS,
        
        [EnumMember] 
        KHR,
        
        [EnumMember] 
        KMF,
        
        [EnumMember] 
        KPW,
        
        [EnumMember] 
        KRW,
        
        [EnumMember] 
        KWD,
        
        [EnumMember] 
        KYD,
        
        [EnumMember] 
        KZT,
        
        [EnumMember] 
        LAK,
        
        [EnumMember] 
        LBP,
        
        [EnumMember] 
        LKR,
        
        [EnumMember] 
        LRD,
        
        /// <summary>
        /// The Value argument makes the serializer write this member as "LST" and, when reading,
        /// map only "LST" back to LSL. An incoming "LSL" string matches no member name or Value,
        /// and DataContractSerializer rejects such enum text.
        /// </summary>
        [EnumMember(Value = "LST")] 
        LSL,
        
        [EnumMember] 
        LTL,
        
        [EnumMember] 
        LVL,
        
        [EnumMember] 
        LYD,
        
        [EnumMember] 
        MAD,
        
        [EnumMember] 
        MDL,
        
        [EnumMember] 
        MGA,
        
        [EnumMember] 
        MKD,
        
        [EnumMember] 
        MMK,
        
        [EnumMember] 
        MNT,
        
        [EnumMember] 
        MOP,
        
        [EnumMember] 
        MRO,
        
        [EnumMember] 
        MUR,
        
        [EnumMember] 
        MVR,
        
        [EnumMember] 
        MWK,
        
        [EnumMember] 
        MXN,
        
        [EnumMember] 
        MXV,
        
        [EnumMember] 
        MYR,
        
        [EnumMember] 
        MZN,
        
        [EnumMember] 
        NAD,
        
        [EnumMember] 
        NGN,
        
        [EnumMember] 
        NIO,
        
        [EnumMember] 
        NOK,
        
        [EnumMember] 
        NPR,
        
        [EnumMember] 
        NZD,
        
        [EnumMember] 
        OMR,
        
        [EnumMember] 
        PAB,
        
        [EnumMember] 
        PEN,
        
        [EnumMember] 
        PGK,
        
        [EnumMember] 
        PHP,
        
        [EnumMember] 
        PKR,
        
        [EnumMember] 
        PLN,
        
        [EnumMember] 
        PYG,
        
        [EnumMember] 
        QAR,
        
        [EnumMember] 
        RON,
        
        [EnumMember] 
        RSD,
        
        [EnumMember] 
        RUB,
        
        [EnumMember] 
        RWF,
        
        [EnumMember] 
        SAR,
        
        [EnumMember] 
        SBD,
        
        [EnumMember] 
        SCR,
        
        [EnumMember] 
        SDG,
        
        [EnumMember] 
        SEK,
        
        [EnumMember] 
        SGD,
        
        [EnumMember] 
        SHP,
        
        [EnumMember] 
        SLL,
        
        [EnumMember] 
        SOS,
        
        [EnumMember] 
        SRD,
        
        [EnumMember] 
        STD,
        
        [EnumMember] 
        SVC,
        
        [EnumMember] 
        SYP,
        
        [EnumMember] 
        SZL,
        
        [EnumMember] 
        THB,
        
        [EnumMember] 
        TJS,
        
        [EnumMember] 
        TMT,
        
        [EnumMember] 
        TND,
        
        [EnumMember] 
        TOP,
        
        [EnumMember] 
        TRY,
        
        [EnumMember] 
        TTD,
        
        [EnumMember] 
        TWD,
        
        [EnumMember] 
        TZS,
        
        [EnumMember] 
        UAH,
        
        [EnumMember] 
        UGX,
        
        [EnumMember] 
        USD,
        
        [EnumMember] 
        USN,
        
        [EnumMember] 
        USS,
        
        [EnumMember] 
        UYI,
        
        [EnumMember] 
        UYU,
        
        [EnumMember] 
        UZS,
        
        [EnumMember] 
        VEF,
        
        [EnumMember] 
        VND,
        
        [EnumMember] 
        VUV,
        
        [EnumMember] 
        WST,
        
        [EnumMember] 
        XAF,
        
        [EnumMember] 
        XAG,
        
        [EnumMember] 
        XAU,
        
        [EnumMember] 
        XBA,
        
        [EnumMember] 
        XBB,
        
        [EnumMember] 
        XBC,
        
        [EnumMember] 
        XBD,
        
        [EnumMember] 
        XCD,
        
        [EnumMember] 
        XDR,
        
        [EnumMember] 
        XOF,
        
        [EnumMember] 
        XPD,
        
        [EnumMember] 
        XPF,
        
        [EnumMember] 
        XPT,
        
        [EnumMember] 
        XSU,
        
        [EnumMember] 
        XTS,
        
        [EnumMember] 
        XUA,
        
        [EnumMember] 
        XXX,
        
        [EnumMember] 
        YER,
        
        [EnumMember] 
        ZAR,
        
        [EnumMember] 
        ZMK,
        
        /// <summary>
        /// ZWL closes the alphabetical run, and the members after it are out of order. Anything
        /// that needs names sorted must sort them itself rather than rely on the integer values.
        /// </summary>
        [EnumMember] 
        ZWL,
        
        /// <summary>
        /// CYP starts an appended run that continues the numbering from where ZWL ended. Adding
        /// members at the very end keeps every earlier integer unchanged, while inserting one
        /// anywhere above shifts all the values that follow it.
        /// </summary>
        [EnumMember] 
        CYP,
        
        [EnumMember] 
        EEK,
        
        [EnumMember] 
        GGP,
        
        [EnumMember] 
        GWP,
        
        [EnumMember] 
        IMP,
        
        [EnumMember] 
        JEP,
        
        [EnumMember] 
        MTL,
        
        [EnumMember] 
        ROL,
        
        /// <summary>
        /// RUR and RUB are separate members with separate integers and wire names, and nothing in
        /// this enum maps one to the other. VEB and VEF below are kept apart in the same way.
        /// </summary>
        [EnumMember] 
        RUR,
        
        [EnumMember] 
        SPL,
        
        [EnumMember] 
        TMM,
        
        [EnumMember] 
        TVD,
        
        [EnumMember] 
        VEB,
        
        [EnumMember] 
        XFU,
        
        /// <summary>
        /// ZWD is the last member and carries the highest integer. A larger int cast to
        /// CurrencyCode is still legal in C# but has no name, so the data contract serializer
        /// cannot write it.
        /// </summary>
        [EnumMember] 
        ZWD
    }
}
