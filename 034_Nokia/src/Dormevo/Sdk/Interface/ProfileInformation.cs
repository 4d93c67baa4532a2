/*
 * Declares part of a profile data contract in a REST schema namespace. It maps four backing fields
 * to named members, which are written as language, country, first name and last name in that
 * order.
 */
using System.Runtime.Serialization;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Utilities.Storage;
namespace Nokia.Dormevo.Sdk.Interface
{
    [DataContract(Name = "profile", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    public partial class ProfileInformation
    {
        private string firstName;
        /// <summary>
        /// DataMember Order sets the member's position: lower values are written first, and members
        /// sharing a value fall back to alphabetical order.
        /// </summary>
        [DataMember(Name = "firstName", Order = 4)]
        internal string FirstName
        {
            get
            {
                return this.firstName;
            }
            set
            {
                this.firstName = value;
            }
        }

        private string lastName;
        [DataMember(Name = "lastName", Order = 5)]
        internal string LastName
        {
            get
            {
                return this.lastName;
            }
            set
            {
                this.lastName = value;
            }
        }

        private string country;
        /// <summary>
        /// Only Country is public. The data contract serializer still reads and writes the internal
        /// members because they carry DataMember.
        /// </summary>
        [DataMember(Name = "country", Order = 2)]
        public string Country
        {
            get
            {
                return this.country;
            }
            set
            {
                this.country = value;
            }
        }

        private string language;
        [DataMember(Name = "language", Order = 1)]
        internal string Language
        {
            get
            {
                return this.language;
            }
            set
            {
                this.language = value;
            }
        }
    }
}
