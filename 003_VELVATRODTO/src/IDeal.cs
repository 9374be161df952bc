/*
 * Declares what a deal record must expose: nullable IDs for itself, its source, owner, stage,
 * parent and creator, plus a name, a currency, a decimal value and a string creation time.
 */
using System;
using System.Runtime.Serialization.Json;

namespace VELVATRO.DTO {
    public interface IDeal {
        long? ID { get; set; }
        string CreatedDateTimeUTC { get; set; }
        string Name { get; set; }
        string Currency { get; set; }
        long? SourceID { get; set; }
        Int32? CreatedBy { get; set; }
        string DropboxEmail { get; set; }
        long? OwnerID { get; set; }
        decimal Value { get; set; }
        long? StageID { get; set; }
        long? ParentID { get; set; }
    }
}
