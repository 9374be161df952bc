/*
 * NotSet (-1) is separate from the default None (0). Members 1 to 128 are single bits, but 201 is
 * not: in binary it sets the bits of Pickup, CrossDock, Return and Relocation.
 */
namespace Obdero.ErpShared.Enums.Freight.Consignment
{
    public enum JobAllocationType : short
    {
        NotSet = -1,
        None = 0,

        Pickup = 1,
        Delivery = 2,

        LocalDirectPickup = 4,

        CrossDock = 8,
        PickupFromDepot = 16,
        TrailerLoadPickup = 32,
        Return = 64,
        Relocation = 128,

        DirectJob = 200,            
        XDockPUP = 201,
        XDockDEL = 202,
        InterstateJobPUP = 203,
        InterstateJobDEL = 204,     
        DeliveryPLUSInstall = 205,  

        LocalDropIntoDepotJob = 301, 
    }

}
