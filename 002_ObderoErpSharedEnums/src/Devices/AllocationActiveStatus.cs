/*
 * Allocation state stored as an int: 0 is Inactive, 1 is Active.
 */
namespace Obdero.ErpShared.Enums.Devices
{
    public enum AllocationActiveStatus : int
    {
        Inactive = 0,
        Active = 1,
    }
}
