/*
 * Unit of a recurrence period: a day, week, month or year, sent as its EnumMember string.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Namespace = "http://www.nokia.com/opeui/", Name = "RecurrenceBasis")]
    public enum RecurrenceBasis
    {
        [EnumMember(Value = "Day")]
        Day,

        [EnumMember(Value = "Week")]
        Week,

        [EnumMember(Value = "Month")]
        Month,

        [EnumMember(Value = "Year")]
        Year,
    }
}
