/*
 * Records what marked a manifest as arrived. The default 0 is Manual, which is separate from
 * ManualViaLHC (4).
 */
namespace Obdero.ErpShared.Enums.Freight.Manifest
{
    public enum ManifestArriveSource : int
    {
        Manual = 0, 
        GPSPositionUpdate = 1,
        LastDirectDeliveryComplete = 2,
        AllConsignmentsArrivedInDepot = 3,
        ManualViaLHC = 4
    }
}
