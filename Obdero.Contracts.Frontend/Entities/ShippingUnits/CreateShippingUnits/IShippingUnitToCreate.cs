/*
 * Contract with no members for one entity shipping unit to create.
 */
namespace Obdero.Contracts.Frontend.Entities.ShippingUnits.CreateShippingUnits;

public interface IShippingUnitToCreate
{
}
