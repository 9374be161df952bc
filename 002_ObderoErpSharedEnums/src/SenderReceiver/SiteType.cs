/*
 * Site kinds numbered 0 to 5, with Standard as the default 0.
 */
namespace Obdero.ErpShared.Enums.SenderReceiver
{
    public enum SiteType
    {
        Standard = 0,
        Distribution_Centre = 1,
        Container_Yard = 2,
        Shipping_Yard = 3,
        Depot = 4,
        Agent = 5
    }
}
