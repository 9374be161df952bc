/*
 * Chooses whether WMS freight consolidation is calculated by weight or cubic; the default 0 is
 * Weight.
 */
namespace Obdero.ErpShared.Enums.Debtor
{
    public enum WmsFreightConsolidationCalculatedBy : int
    {
        Weight = 0,
        Cubic = 1,
    }
}
