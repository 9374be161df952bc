/*
 * A flat row for one allocation inside a shipping record unit dataset. It holds the product, the
 * license plate, the allocated quantity, the pick and measure units with their conversions, weight
 * and cubic, and optional date requirement, batch, serial and third-party reference. It is the
 * element type that DTShippingRecordUnitDataset holds in its allocation collection.
 */
using Obdero.ErpShared.Enums.Inventory.Product;
using System;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordDataset;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordDataset
{
    internal class DTShippingRecordUnitAllocationDataset : IShippingRecordUnitAllocationDataset
    {
        public int ShippingRecordUnitAllocationId { get; set; }
        public int PickAllocationId { get; set; }
        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        /// <summary>
        /// The quantity and the pick-put conversion are non-null ints, so a missing value reads as
        /// zero rather than null.
        /// </summary>
        public int AllocatedBaseQuantity { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        /// <summary>
        /// Nullable, unlike the pick-put conversion, so a row may have no measure unit;
        /// MeasureUomName is then the matching text field.
        /// </summary>
        public int? MeasureUomBaseConversion { get; set; }
        public string PickProductUomName { get; set; }
        public string MeasureUomName { get; set; }
        public decimal Weight { get; set; }
        public decimal Cubic { get; set; }
        /// <summary>
        /// Both date requirement fields are nullable here, while DTShippingRecordPickAllocation
        /// uses a non-null type and a DateTime date.
        /// </summary>
        public DateRequirementType? DateRequirementType { get; set; }
        public DateTimeOffset? DateRequirementDate { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        public string ThirdPartyReference { get; set; }
    }
}
