/*
 * Holds a sign-out notification URL and its primary token type for a data contract serializer,
 * which writes both DataMember properties even though they are internal.
 */
using System.Runtime.Serialization;

namespace Nokia.Dormevo.Sdk.Data
{
    [DataContract]
    internal class SignoutNotifyUrlData
    {
        internal SignoutNotifyUrlData(string notificationUrl, Noa.Sdk.Interface.TokenType tokenType) 
        {
            this.NotificationUrl = notificationUrl;
            this.PrimaryTokenType = tokenType;
        }

        [DataMember]
        internal string NotificationUrl { get; set; }

        [DataMember]
        internal Noa.Sdk.Interface.TokenType PrimaryTokenType { get; set; }
    }
}
