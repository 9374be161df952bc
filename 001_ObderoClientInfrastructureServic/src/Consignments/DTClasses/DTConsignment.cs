/*
 * Concrete target for the consignment that GetConsignmentByIdAsync reads, exposed to callers as
 * IConsignment. Nullable ids mark links that may be absent. The status, admin status, type and
 * allocation type enums are not nullable, so if a value is never set the enum keeps its default.
 */
using Obdero.ErpShared.Enums.Freight.Consignment;

namespace Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses
{
    internal class DTConsignment : Obdero.Contracts.Frontend.Consignments.IConsignment
    {
        public int ConsignmentId { get; set; }
        public string? ConsignmentNo { get; set; }
        public int EntityId { get; set; }
        public int? BranchId { get; set; }
        public int? ChargeToId { get; set; }
        public int? ParentId { get; set; }
        public System.DateTime? DespatchDate { get; set; }
        public int? ServiceId { get; set; }
        public ConsignmentStatus Status { get; set; }
        public ConsignmentAdminStatus AdminStatus { get; set; }
        public ConsignmentSource? Source { get; set; }
        public bool OnHold { get; set; }
        public ConsignmentType Type { get; set; }
        public JobAllocationType AllocationType { get; set; }
        public int? ReceiverId { get; set; }
        public int? FromZoneId { get; set; }
        public int? ToZoneId { get; set; }
    }
}
