/*
 * Models a consignment as a scanner sees it, and the reply to a connote query. That reply wraps
 * one consignment with its allocated manifest, package ID, flags and timing. Copy lets a caller
 * change a consignment without touching the instance a reply holds, and Dispose on the reply drops
 * only that reference.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOConsignment {
        public int id { get; set; }
        public string number { get; set; }
        public string senderName { get; set; }
        public string senderAddressShort { get; set; }
        public string receiverName { get; set; }
        public string receiverAddressShort { get; set; }
        public string from { get; set; }
        public string to { get; set; }
        public int itemNumber { get; set; }
        public decimal totalQty { get; set; }
        public int packageCount { get; set; }
        public int? ConsignmentDetailID { get; set; }

        public int? BarcodedPackageID { get; set; }

        public string LoadedOn { get; set; }
        public string DetailLineFreightProductGroupName { get; set; }

        /// <summary>
        /// Copies all fifteen members one by one. Each member is a value type or an immutable
        /// string, so the copy shares no changeable state with the source.
        /// </summary>
        public DTOConsignment Copy() => new DTOConsignment() {
            id = id,
            number = number,
            senderName = senderName,
            senderAddressShort = senderAddressShort,
            receiverName = receiverName,
            receiverAddressShort = receiverAddressShort,
            from = from,
            to = to,
            itemNumber = itemNumber,
            totalQty = totalQty,
            packageCount = packageCount,

            ConsignmentDetailID = ConsignmentDetailID,
            LoadedOn = LoadedOn,
            DetailLineFreightProductGroupName = DetailLineFreightProductGroupName,

            BarcodedPackageID = BarcodedPackageID
        };
    }

    public class DTOQueryConnoteResponse {
        public string errMsg { get; set; }
        public DTOConsignment cn { get; set; }
        public DTOManifest Allocated { get; set; }
        public int? packageId { get; set; }
        public bool isLP { get; set; } = false;
        public bool linkToCons { get; set; } = false;

        public double queryTimeMillis { get; set; }

        public string dockTakeMsg { get; set; }

        public int? ConsignmentDetailID { get; set; }

        /// <summary>
        /// This class does not implement IDisposable, so no using block calls this method; it
        /// clears only cn and leaves Allocated and the other members as they are.
        /// </summary>
        public void Dispose() {
            cn = null;
        }
    }
}
