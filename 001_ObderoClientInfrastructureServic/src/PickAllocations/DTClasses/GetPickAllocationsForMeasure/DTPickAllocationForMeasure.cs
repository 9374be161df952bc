/*
 * One pick allocation returned for measuring, with its quantities, measured-by details and
 * optional docket fields; callers read it through IPickAllocationForMeasure via
 * DTPickAllocationForMeasureCollection.
 */
using System;
using Obdero.Contracts.Frontend.PickAllocations.GetPickAllocationsForMeasure;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetPickAllocationsForMeasure
{
    public class DTPickAllocationForMeasure : IPickAllocationForMeasure
    {
        #region Properties

        public int Id { get; set; }
        public int LicensePlateId { get; set; }
        public int BaseQuantity { get; set; }
        public int MinimumLeaveQuantityApplied { get; set; }
        public string MeasuredBy { get; set; }
        public DateTimeOffset? MeasuredDateTime { get; set; }
        /// <summary>
        /// DocketId is nullable and the docket strings are reference types, so any of the four
        /// docket fields may be empty for a row.
        /// </summary>
        public int? DocketId { get; set; }
        public string DocketNumber { get; set; }
        public string ReceiverState { get; set; }
        public string DocketServiceCode { get; set; }

        #endregion
    }
}
