/*
 * Describes one consignment pickup or delivery on a manifest, with the sender or receiver name,
 * suburb and pallet spaces. PickupOrDelivery says which of the two it is.
 */
using Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver;
using Obdero.ErpShared.Enums.Freight.Manifest;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    public class DTLinehaulPickupOrDelivery : ILinehaulPickupOrDelivery
    {
        public LinehaulPickupOrDelivery PickupOrDelivery { get; set; }

        public int ConsignmentId { get; set; }

        public string ConsignmentNo { get; set; }

        public string SenderReceiverName { get; set; }

        public string Suburb { get; set; }

        public decimal? PalletSpaces { get; set; }
    }
}
