/*
 * What to create in freight: None (0), Consignment (1) or Job (2).
 */
namespace Obdero.ErpShared.Enums.Wms.AccountOwnerWarehouse
{
    public enum CreateIntoFreight
    {
        None = 0,
        Consignment = 1,
        Job = 2
    }
}
