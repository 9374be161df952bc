/*
 * Holds a postal address as a data contract whose members keep snake_case wire names; Contact
 * nests it under its "address" field, so renaming a DataMember changes both.
 */
using System.Runtime.Serialization;

namespace VELVATRO.DTO
{
    [DataContract(Name = "address")]
    public class Address
    {
        [DataMember(Name = "line1")]
        public string Line1 { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }

        /// <summary>
        /// Postal_Code is the only member whose wire name, postal_code, differs from the property
        /// name in more than casing.
        /// </summary>
        [DataMember(Name = "postal_code")]
        public string Postal_Code { get; set; }

        [DataMember(Name = "state")]
        public string State { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }
    }
}
