/*
 * Holds one pick task as shown on screen. It ties a docket to a license plate, storage bin and
 * product, together with quantities, stock identifiers, quarantine flags, workflow options and the
 * docket allocations the pick serves.
 */
using Android.OS;
using Android.Runtime;
using Android.Util;
using Obdero.ErpShared;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;
using System.Collections.Generic;

namespace SmartSCAN.UIClasses
{
    public class UIPickJob
    {
        public int Id { get; set; }

        public int DocketId { get; set; }

        public string DocketNumber { get; set; }

        public int LicensePlateId { get; set; }

        public string LicensePlateNumber { get; set; }

        public int StorageBinId { get; set; }

        public string StorageBinFullName { get; set; }

        /// <summary>
        /// Two sort keys for the bin exist side by side: this string form and the LocationFullOrder
        /// value below.
        /// </summary>
        public string StorageBinFullOrder { get; set; }

        public LocationFullOrder StorageBinFullOrderV2 { get; set; }

        /// <summary>
        /// An integer base quantity stands beside a decimal pick/put quantity, so the two are held
        /// at different precision.
        /// </summary>
        public int BaseQuantity { get; set; }

        public decimal PickPutQuantity { get; set; }

        public string QuantitySummary { get; set; }

        public int ProductId { get; set; }

        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        public string ProductAttribute { get; set; }

        public string ProductGtin8 { get; set; }

        public string ProductGtin13 { get; set; }

        public string ProductGtin14 { get; set; }

        /// <summary>
        /// The ID and the code text are nullable or empty together only if the populating code
        /// makes them so; nothing here links them.
        /// </summary>
        public int? DangerousGoodsUNCodeId { get; set; }

        public string DangerousGoodsUNCode { get; set; }

        public string Batch { get; set; }

        public string Serial { get; set; }

        public string Sscc { get; set; }

        public string ThirdPartyReference { get; set; }

        public DateTime? DateRequirement { get; set; }

        public bool StockQuarantined { get; set; }

        public bool LocationQuarantined { get; set; }

        public string PickInstructions { get; set; }

        public bool CustomPickWorkflow { get; set; }
        public bool AutoConfirmFullPicks { get; set; }

        public SerialNumberType SerialNumberType { get; set; }
        /// <summary>
        /// Each allocation names the docket item and docket it belongs to, so one pick can serve
        /// several dockets.
        /// </summary>
        public IReadOnlyCollection<UIPickJobAllocation> Allocations { get; set; }

        public bool IsPreferred { get; set; }

        public bool AnyPartPicks { get; set; }
    }

    public class UIPickJobAllocation
    {
        public int AllocationId { get; set; }

        public int DocketItemId { get; set; }

        public int DocketId { get; set; }
    }
}
