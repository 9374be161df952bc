/*
 * Maps a contact record onto a data contract whose DataMember names set the snake_case wire
 * fields, and exposes it through IUnique and IContact. Several properties are named differently
 * from their wire fields, so search by the DataMember name when matching payloads. Address nests
 * the Address contract, and the timestamps stay strings, so any date parsing is left to callers.
 */
using System.Runtime.Serialization;

namespace VELVATRO.DTO
{

    [DataContract(Name = "contact")]
    public class Contact : IUnique, IContact
    {
        [DataMember(Name = "id")]
        public long? ID { get; set; }

        [DataMember(Name = "creator_id")]
        public int? CreatedBy { get; set; }

        /// <summary>
        /// OwnerID is carried as owner_id, ParentID as contact_id, and CreatedBy as creator_id; the
        /// ids are nullable so a payload without them still binds.
        /// </summary>
        [DataMember(Name = "owner_id")]
        public long? OwnerID { get; set; }

        [DataMember(Name = "contact_id")]
        public long? ParentID { get; set; }

        /// <summary>
        /// IsDebtor is bound to the is_organization field, not to a field of its own name.
        /// </summary>
        [DataMember(Name = "is_organization")]
        public bool IsDebtor { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "first_name")]
        public string FirstName { get; set; }

        [DataMember(Name = "last_name")]
        public string LastName { get; set; }

        [DataMember(Name = "customer_status")]
        public string CustomerStatus { get; set; }

        /// <summary>
        /// Inactive is bound to prospect_status and holds that field's string as it arrives, with
        /// no conversion to a flag.
        /// </summary>
        [DataMember(Name = "prospect_status")]
        public string Inactive { get; set; }

        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "phone")]
        public string Phone { get; set; }

        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        [DataMember(Name = "fax")]
        public string Fax { get; set; }

        [DataMember(Name = "address")]
        public Address Address { get; set; }

        /// <summary>
        /// Both timestamps are plain strings, unlike Stage, which binds created_at and updated_at
        /// to DateTime.
        /// </summary>
        [DataMember(Name = "created_at")]
        public string CreatedDateTimeUTC { get; set; }

        [DataMember(Name = "updated_at")]
        public string ModifiedDateTimeUTC { get; set; }

        [DataMember(Name = "industry")]
        public string Industry { get; set; }
    }
}
