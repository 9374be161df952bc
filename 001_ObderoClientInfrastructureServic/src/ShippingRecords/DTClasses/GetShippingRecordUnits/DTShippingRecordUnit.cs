/*
 * Describes one unit on a shipping record. It holds its ids, SSCC, unit number and name, weight
 * and cubic limits, optional handling unit type and tare weight, behind the IShippingRecordUnit
 * contract.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnits;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordUnits
{
    internal class DTShippingRecordUnit : IShippingRecordUnit
    {
        public int Id { get; set; }
        public int ShippingRecordId { get; set; }
        public int ShippingUnitId { get; set; }
        public string Sscc { get; set; }
        public int ShippingUnitNumber { get; set; }
        public string ShippingUnitName { get; set; }
        public decimal MaxWeight { get; set; }
        public decimal MaxCubic { get; set; }
        public int? HandlingUnitTypeId { get; set; }
        /// <summary>
        /// A non-null decimal, so a missing tare reads as zero, unlike the nullable TareWeight in
        /// the dataset class.
        /// </summary>
        public decimal TareWeight { get; set; }
    }
}
