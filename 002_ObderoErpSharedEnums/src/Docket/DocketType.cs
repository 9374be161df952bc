/*
 * Lists the docket kinds 100, 200 and 300; no member is 0, so a default value has no name.
 */
namespace Obdero.ErpShared.Enums.Docket
{
    public enum DocketType : int
    {
        Pick = 100,
        Put = 200,
        IntraWarehouseTransfer = 300,
    }
}
