/*
 * Declares two data contracts, Deal and Stage, whose DataMember names set the snake_case wire
 * fields. Deal links to other records through nullable ids such as contact_id, owner_id, source_id
 * and stage_id, and keeps created_at as a string. Stage carries id, name, category and an active
 * flag, with its timestamps bound to DateTime.
 */
using System;
using System.Runtime.Serialization;

namespace VELVATRO.DTO
{

    [DataContract(Name = "deal")]
    public class Deal : IUnique, IDeal
    {
        [DataMember(Name = "id")]
        public long? ID { get; set; }

        [DataMember(Name = "created_at")]
        public string CreatedDateTimeUTC { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// The id links are nullable, so an absent field binds as null rather than zero.
        /// </summary>
        [DataMember(Name = "source_id")]
        public long? SourceID { get; set; }

        [DataMember(Name = "creator_id")]
        public int? CreatedBy { get; set; }

        [DataMember(Name = "dropbox_email")]
        public string DropboxEmail { get; set; }

        [DataMember(Name = "owner_id")]
        public long? OwnerID { get; set; }

        /// <summary>
        /// Value is a non-nullable decimal, so a payload without "value" leaves it at 0.
        /// </summary>
        [DataMember(Name = "value")]
        public decimal Value { get; set; }

        [DataMember(Name = "stage_id")]
        public long? StageID { get; set; }

        /// <summary>
        /// ParentID is carried on the wire as contact_id.
        /// </summary>
        [DataMember(Name = "contact_id")]
        public long? ParentID { get; set; }
    }

    /// <summary>
    /// Stage's data contract is also named "deal"; with the DataContractSerializer, changing that
    /// name changes the element name it reads and writes.
    /// </summary>
    [DataContract(Name = "deal")]
    public class Stage : IUnique, IStage
    {
        [DataMember(Name = "id")]
        public long? ID { get; set; }

        /// <summary>
        /// These bind as DateTime, so the incoming text must be in a form the serializer can parse,
        /// unlike the string timestamps on Deal.
        /// </summary>
        [DataMember(Name = "created_at")]
        public DateTime Created_at { get; set; }

        [DataMember(Name = "updated_at")]
        public DateTime Updated_at { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "category")]
        public string Category { get; set; }

        [DataMember(Name = "active")]
        public bool Active { get; set; }
    }
}
