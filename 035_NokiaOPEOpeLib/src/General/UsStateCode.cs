/*
 * Two-letter postal codes for US states, DC and territories, serialized as the code itself, so
 * each serialized string equals its member name.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "UsStateCode")]
    public enum UsStateCode
    {
        /// <summary>
        /// AL has the value zero, so an unassigned UsStateCode field reads as AL; by value alone,
        /// code cannot tell an unset field from a real AL choice.
        /// </summary>
        [EnumMember(Value = "AL")]
        AL,

        [EnumMember(Value = "AK")]
        AK,

        /// <summary>
        /// Territory codes such as AS sit among the states because the list is ordered by full
        /// name, not by code, so it is not alphabetical by code.
        /// </summary>
        [EnumMember(Value = "AS")]
        AS,

        [EnumMember(Value = "AZ")]
        AZ,

        [EnumMember(Value = "AR")]
        AR,

        [EnumMember(Value = "CA")]
        CA,

        [EnumMember(Value = "CO")]
        CO,

        [EnumMember(Value = "CT")]
        CT,

        [EnumMember(Value = "DE")]
        DE,

        [EnumMember(Value = "DC")]
        DC,

        [EnumMember(Value = "FM")]
        FM,

        [EnumMember(Value = "FL")]
        FL,

        [EnumMember(Value = "GA")]
        GA,

        [EnumMember(Value = "GU")]
        GU,

        [EnumMember(Value = "HI")]
        HI,

        [EnumMember(Value = "ID")]
        ID,

        [EnumMember(Value = "IL")]
        IL,

        [EnumMember(Value = "IN")]
        IN,

        [EnumMember(Value = "IA")]
        IA,

        [EnumMember(Value = "KS")]
        KS,

        [EnumMember(Value = "KY")]
        KY,

        [EnumMember(Value = "LA")]
        LA,

        [EnumMember(Value = "ME")]
        ME,

        [EnumMember(Value = "MH")]
        MH,

        [EnumMember(Value = "MD")]
        MD,

        [EnumMember(Value = "MA")]
        MA,

        [EnumMember(Value = "MI")]
        MI,

        [EnumMember(Value = "MN")]
        MN,

        [EnumMember(Value = "MS")]
        MS,

        [EnumMember(Value = "MO")]
        MO,

        [EnumMember(Value = "MT")]
        MT,

        [EnumMember(Value = "NE")]
        NE,

        [EnumMember(Value = "NV")]
        NV,

        [EnumMember(Value = "NH")]
        NH,

        [EnumMember(Value = "NJ")]
        NJ,

        [EnumMember(Value = "NM")]
        NM,

        [EnumMember(Value = "NY")]
        NY,

        [EnumMember(Value = "NC")]
        NC,

        [EnumMember(Value = "ND")]
        ND,

        /// <summary>
        /// MP comes here because the list follows full names; integer values come from position, so
        /// inserting or reordering members renumbers every later entry.
        /// </summary>
        [EnumMember(Value = "MP")]
        MP,

        [EnumMember(Value = "OH")]
        OH,

        /// <summary>
        /// This OK is a state code and a different type from the OK members of the result enums,
        /// even though the name and serialized string are the same.
        /// </summary>
        [EnumMember(Value = "OK")]
        OK,

        [EnumMember(Value = "OR")]
        OR,

        [EnumMember(Value = "PW")]
        PW,

        [EnumMember(Value = "PA")]
        PA,

        [EnumMember(Value = "PR")]
        PR,

        [EnumMember(Value = "RI")]
        RI,

        [EnumMember(Value = "SC")]
        SC,

        [EnumMember(Value = "SD")]
        SD,

        [EnumMember(Value = "TN")]
        TN,

        [EnumMember(Value = "TX")]
        TX,

        [EnumMember(Value = "UT")]
        UT,

        [EnumMember(Value = "VT")]
        VT,

        [EnumMember(Value = "VI")]
        VI,

        [EnumMember(Value = "VA")]
        VA,

        [EnumMember(Value = "WA")]
        WA,

        [EnumMember(Value = "WV")]
        WV,

        [EnumMember(Value = "WI")]
        WI,

        /// <summary>
        /// New codes go after WY so that existing integer values stay the same.
        /// </summary>
        [EnumMember(Value = "WY")]
        WY,
    }
}
