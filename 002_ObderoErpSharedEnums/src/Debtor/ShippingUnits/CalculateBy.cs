/*
 * Chooses whether calculation is by weight (1) or cube (2); zero, the default, matches neither.
 */
namespace Obdero.ErpShared.Enums.Debtor.ShippingUnits
{
    public enum CalculateBy
    {
        Weight = 1,
        Cube = 2
    }
}
