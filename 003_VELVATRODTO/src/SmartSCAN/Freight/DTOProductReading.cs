/*
 * Models a reading's from and to values against a consignment, a detail line and a package. The
 * packet carries a batch of readings with the sender's message info. Most numbers start at 0 and
 * Captured starts as an empty string, so an unset member is never null on a new object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VELVATRO.DTO.SmartSCAN.Freight {

    public class DTOProductReading {

        public int ProductReadingID { get; set; } = 0;
        public int ConsignmentID { get; set; }

        public int ConsignmentDetailID { get; set; }

        public int BarcodedPackageID { get; set; } = 0;
        public decimal FromTempValue { get; set; } = 0;
        public decimal ToTempValue { get; set; } = 0;
        public int TakenAt { get; set; } = 0;
        public string Captured { get; set; } = "";
        /// <summary>
        /// Members take implicit short values from 0 (LocalPickedUp) to 25
        /// (LicensePlateLinkedToConsignment). Inserting a member mid-list renumbers every later
        /// member and changes the meaning of any stored numeric values.
        /// </summary>
        public enum FreightScanEventType : short {
            LocalPickedUp,
            LocalArrived,
            OntoDepartingLinehaul,
            RemovedDepartingLinehaul,
            LinehaulArrived,
            OntoDepartingLocal,
            RemovedDepartingLocal,
            LocalDelivery,
            InterstateStockTake,
            LocalStockTake,
            ScanToLocation,
            UnloadConsignmentAsset,
            DeliverAssetToLocation,
            OntoContainerLoad,
            RemovedContainerLoad,
            CompletedPickup,
            CompletedDelivery,
            OntoDepartingTrailerLoad,
            RemovedDepartingTrailerLoad,
            ArrivedTrailerLoad,
            ContainerLoadArrived,
            DimensionReadings,
            DropToDockLocation,
            DockTake,
            ArrivedAtDepot,
            LicensePlateLinkedToConsignment
        }
    }

    public class DTOProductReadingPacket {
        public List<DTOProductReading> ProductReadings { get; set; }
        public SSMessageInfo MessageInfo { get; set; }
    }
}
