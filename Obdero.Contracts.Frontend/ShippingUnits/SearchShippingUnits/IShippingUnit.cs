/*
 * Empty contract for one shipping unit search result; no members.
 */
namespace Obdero.Contracts.Frontend.ShippingUnits.SearchShippingUnits;

public interface IShippingUnit
{
}
