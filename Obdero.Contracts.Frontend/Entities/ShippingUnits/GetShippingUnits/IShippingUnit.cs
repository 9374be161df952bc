/*
 * Entity shipping unit contract with no members, as listed by IShippingUnits.
 */
namespace Obdero.Contracts.Frontend.Entities.ShippingUnits.GetShippingUnits;

public interface IShippingUnit
{
}
