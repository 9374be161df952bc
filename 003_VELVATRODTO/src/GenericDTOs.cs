/*
 * Groups the PUD scanner DTOs: batches of scan events tied to a message and allocation type, a
 * summary of a consignment's missing items, a vehicle load query result, a freight scan response,
 * and a single freight scan event with device, fleet, time and barcode details.
 */
using VELVATRO.DTO.SmartSCAN.WMS;
using System;
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    #region PUD SCANNER
    public class PUDScannedEvents
    {
        public PUDMessageInfo Message { get; set; }
        public AllocationType Type { get; set; }
        /// <summary>
        /// Each PUDScanEvent carries the con number, item and scan date, while ConID sits once on
        /// the batch.
        /// </summary>
        public List<PUDScanEvent> ScanEvents { get; set; }
        public int ConID { get; set; }
    }

    public class PUDScanEvent
    {
        public string ConNumber { get; set; }
        public int Item { get; set; }
        public DateTime ScanDate { get; set; }
    }

    public class ConsignmentMissingItems
    {
        public string ConNo { get; set; }
        public string SenderName { get; set; }
        public string ReceiverName { get; set; }
        public int TotalItems { get; set; }
        /// <summary>
        /// ScannedItemCount is nullable, so a missing count stays distinct from zero, while
        /// TotalItems always has a value.
        /// </summary>
        public int? ScannedItemCount { get; set; }
        [Obsolete("As of 21.20.3 see MissingItemDetails")]
        public List<string> MissingItems { get; set; }
        /// <summary>
        /// MissingItemDetails replaces the obsolete MissingItems strings with one
        /// DTMissingItemDetails record per item; the type name is fully qualified because that
        /// class lives in another namespace.
        /// </summary>
        public IEnumerable<Obdero.WebAPI.DTO.SmartSCAN.Freight.DTMissingItemDetails> MissingItemDetails { get; set; }
    }

    public class VehicleQueryResponse
    {
        public string FleetCode { get; set; }
        public string LoadNumber { get; set; }
        public int LoadID { get; set; }
        public string IsLockedBy { get; set; }
        public int ItemsScannedOn { get; set; }
        public int TotalItemsScanned { get; set; }
        public bool BranchOK { get; set; }
        public string AllocationReason { get; set; }
    }

    public class FScanResponse
    {
        /// <summary>
        /// ScanErrorText sits beside the counts, so one response carries either outcome.
        /// </summary>
        public string ScanErrorText { get; set; }
        public string ObjectNumber { get; set; }
        public int ItemCount { get; set; }
        public int TotalItemsExpected { get; set; }
    }

    public class FScanDataEvent
    {
        public int FleetId { get; set; }
        public int DriverId { get; set; }
        public string DeviceUniqueId { get; set; }
        public int DeviceId { get; set; }
        /// <summary>
        /// SentAtUTC and SentAt are separate fields, set independently.
        /// </summary>
        public DateTime SentAtUTC { get; set; }
        public DateTime SentAt { get; set; }
        public string ConNumber { get; set; }
        public int ConID { get; set; }
        public int Item { get; set; }
        public string LoadNo { get; set; }
        public string Barcode { get; set; }
    }
    #endregion
}
