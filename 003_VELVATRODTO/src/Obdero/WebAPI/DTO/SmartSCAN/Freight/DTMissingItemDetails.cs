/*
 * Describes one missing freight item by barcode, product, product group, pallet and last dock
 * location.
 */
namespace Obdero.WebAPI.DTO.SmartSCAN.Freight
{
    public class DTMissingItemDetails
    {
        public string Barcode { get; set; }
        public string ProductName { get; set; }
        public string ProductGroupName { get; set; }
        public string PalletNumber { get; set; }
        public string LastDockLocation { get; set; }
    }
}
