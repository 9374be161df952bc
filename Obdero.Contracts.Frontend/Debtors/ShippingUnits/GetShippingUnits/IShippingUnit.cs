/*
 * Debtor shipping unit contract with no members, as listed by IShippingUnits.
 */
namespace Obdero.Contracts.Frontend.Debtors.ShippingUnits.GetShippingUnits;

public interface IShippingUnit
{
}
