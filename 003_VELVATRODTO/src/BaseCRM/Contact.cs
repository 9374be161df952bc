/*
 * Declares what a contact record must expose: nullable IDs for itself, its owner, its parent and
 * its creator, a debtor flag, names, contact details and an Address. Timestamps and Inactive are
 * strings, so any parsing of them is left to implementers.
 */
using System;
using System.Runtime.Serialization.Json;

namespace VELVATRO.DTO.BaseCRM {

}

namespace VELVATRO.DTO {

    public interface IContact {
        long? ID { get; set; }
        Int32? CreatedBy { get; set; }
        long? OwnerID { get; set; }
        long? ParentID { get; set; }
        bool IsDebtor { get; set; }
        string Name { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string CustomerStatus { get; set; }
        string Inactive { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        string Email { get; set; }
        string Phone { get; set; }
        string Mobile { get; set; }
        string Fax { get; set; }
        Address Address { get; set; }
        string CreatedDateTimeUTC { get; set; }
        string ModifiedDateTimeUTC { get; set; }
        string Industry { get; set; }
    }
}
