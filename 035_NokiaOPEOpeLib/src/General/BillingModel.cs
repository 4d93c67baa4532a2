/*
 * Billing model of a product; only Subscription carries an EnumMember, so Unknown stays outside
 * the data contract.
 */
using System.Runtime.Serialization;

namespace Nokia.OPE.OpeLib.General
{
    [DataContract(Name = "BillingModel", Namespace = ConstPrivate.DataContractNamespace)]
    public enum BillingModel
    {
        Unknown,
        [EnumMember(Value = "Subscription")]
        Subscription
    }
}
