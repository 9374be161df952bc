/*
 * One relocation job detail as read by the details and unconfirmed-details calls, putting the
 * job's own fields, the source and destination bins, the product and its units of measure, and
 * optional tracking values into one row. Reference fields declared non-null start as null! and
 * stay null until deserialization or a caller sets them.
 */
#nullable enable

using System;
using Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobDetails;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTRelocationJobDetail : IRelocationJobDetail
    {
        public int RelocationJobId { get; set; }
        public int RelocationJobDetailId { get; set; }
        /// <summary>
        /// Unlike DTRelocationJob.MovementDateTime, this is a DateTime with no offset field.
        /// </summary>
        public DateTime MovementDateTime { get; set; }
        public string JobNumber { get; set; } = null!;
        public int WarehouseId { get; set; }
        public DateTimeOffset? ConfirmedDateTime { get; set; }
        public string? ConfirmedBy { get; set; }
        public int? LicensePlateId { get; set; }
        public int? ConsolidationId { get; set; }
        public string? LicensePlateNumber { get; set; }
        public int SourceStorageBinId { get; set; }
        public string SourceStorageBinFullName { get; set; } = null!;
        public int DestinationStorageBinId { get; set; }
        public string DestinationStorageBinFullName { get; set; } = null!;
        public int ProductId { get; set; }
        public string ProductCode { get; set; } = null!;
        public string ProductDescription { get; set; } = null!;
        public int PickPutProductUomId { get; set; }
        public string PickPutProductUomName { get; set; } = null!;
        public int PickPutProductUomBaseConversion { get; set; }
        public int HandlingProductUomId { get; set; }
        public string HandlingProductUomName { get; set; } = null!;
        /// <summary>
        /// The measure unit is wholly optional: its ID, name and base conversion are all nullable,
        /// unlike the pick-put and handling units.
        /// </summary>
        public int? MeasureUomId { get; set; }
        public string? MeasureUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        public int BaseQuantity { get; set; }
        public string? Batch { get; set; }
        public string? Serial { get; set; }
        public string? Sscc { get; set; }
        public string? ThirdPartyReference { get; set; }
    }
}
