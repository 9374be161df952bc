/*
 * Carries one leg status report for a consignment together with its supporting data. That data
 * includes the signature, GPS position, product readings, line temperatures, linked LPNs, freight
 * products, completion options, delivery code choice and pallet balances per sender or receiver.
 * The smaller classes below are the element types of those collections and options.
 */
namespace VELVATRO.DTO {
    using System;
    using System.Collections.Generic;


    public class LegStatusUpdate {
        public int ConsignmentID { get; set; }
        public int Status { get; set; }
        public DateTime EventTime { get; set; }
        public string SignedByName { get; set; }
        public string Signature { get; set; }
        public GpsPosition Position { get; set; }
        /// <summary>
        /// These collections have no initializer, so they are null unless the sender fills them.
        /// </summary>
        public List<ProductReadingValue> ProductReadingValues { get; set; }
        public List<DetialLineTemp> LineTemps { get; set; }
        public List<LPNCons> LinkedLPNS { get; set; }
        public List<DetailLineFreightProduct> DetailLineFreightProducts { get; set; }
        public string FleetCode { get; set; }
        public string DeviceId { get; set; }
        public int MobilityDeviceId { get; set; }
        public DeliveryCompletionOptions CompletionOptions { get; set; }
        /// <summary>
        /// SentAtUTC and SentAt are separate values with no default, so each one is
        /// DateTime.MinValue until it is set.
        /// </summary>
        public DateTime SentAtUTC { get; set; }
        public DateTime SentAt { get; set; }
        public int DriverId { get; set; }
        public int FleetId { get; set; }
        /// <summary>
        /// Defaults to 1, so a report that never sets the leg is treated as leg 1.
        /// </summary>
        public int LegNumber { get; set; } = 1;
        public decimal? FridgeTemp { get; set; }
        public string SRName { get; set; }
        public int? SelectedDelCodeID { get; set; }
        public string SelectedDelCode { get; set; }
        public bool DelCodeAvailable { get; set; }
        /// <summary>
        /// Declared as IEnumerable, so Newtonsoft fills it with a concrete list when it
        /// deserializes.
        /// </summary>
        public IEnumerable<SenderReceiverPalletBalances> SenderReceiverPalletBalances { get; set; }
    }

    public class DeliveryCompletionOptions {
        public bool WasTimeslot { get; set; }
        public bool HandUnloaded { get; set; }
        public bool Tailgate { get; set; }
        public bool RubbishRemoval { get; set; }
    }

    public class ProductReadingValue {
        public int ProductReadingId { get; set; }
        public decimal ReadingValue { get; set; }

    }

    /// <summary>
    /// The temperature range recorded for one detail line, with nullable ids for the line and
    /// consignment it was picked from.
    /// </summary>
    public class DetialLineTemp {
        public int LineId { get; set; }
        public int? PickedFromDetailLineID { get; set; }
        public int? PickedFromConsignmentID { get; set; }
        public decimal FromTempValue { get; set; }
        public decimal ToTempValue { get; set; }
    }

    public class DetailLineFreightProduct {
        public string JobNo { get; set; }
        public int LineID { get; set; }
        public int? FreightProductID { get; set; }
        public string ProductName { get; set; }
        public int? PickedFromDetailLineID { get; set; }
        public int? PickedFromConsignmentID { get; set; }
    }

    public class SenderReceiverPalletBalances {
        public int SenderReceiverID { get; set; }
        public int? ChepBalance { get; set; }
        public int? LoscamBalance { get; set; }
    }
}
