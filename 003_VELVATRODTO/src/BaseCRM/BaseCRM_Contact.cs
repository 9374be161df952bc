/*
 * Models a CRM contact for data-contract serialization. It adds website and social links and a
 * nested block of custom fields to the inherited contact members. The wire names come from the
 * DataMember attributes, not the C# member names, so renaming a member leaves its JSON key
 * unchanged.
 */
using System.Runtime.Serialization;

namespace VELVATRO.DTO.BaseCRM {
    [DataContract(Name = "contact")]
    public class BaseCRM_Contact : Contact, IBaseCRM_Contact {
        #region base crm custom properties

        [DataMember(Name = "website")]
        public string Website { get; set; }

        [DataMember(Name = "twitter")]
        public string Twitter { get; set; }

        [DataMember(Name = "facebook")]
        public string Facebook { get; set; }

        [DataMember(Name = "linkedin")]
        public string LinkedIn { get; set; }

        [DataMember(Name = "skype")]
        public string Skype { get; set; }

        #endregion base crm custom properties

        [DataMember(Name = "custom_fields")]
        public ContactCustomField CustomFields { get; set; }

        /// <summary>
        /// Building the contact with new gives a ready, empty custom-field block, so callers can
        /// set its fields without a null check.
        /// </summary>
        public BaseCRM_Contact() {
            CustomFields = new ContactCustomField();
        }
    }

    [DataContract]
    public class ContactCustomField {
        [DataMember(Name = "Account Number")]
        public string AccountNumber;

        [DataMember(Name = "ABN")]
        public string ABN;

        [DataMember(Name = "ACN")]
        public string ACN;

        [DataMember(Name = "Address#1")]
        public string Line2 { get; set; }

        [DataMember(Name = "City#1")]
        public string Line3 { get; set; }

        [DataMember(Name = "entityID")]
        public int EntityID { get; set; }

        [DataMember(Name = "Sales Classification")]
        public string SalesClassification { get; set; }
    }
}
