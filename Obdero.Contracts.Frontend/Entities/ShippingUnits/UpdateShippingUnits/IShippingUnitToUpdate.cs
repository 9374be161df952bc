/*
 * Contract with no members for one entity shipping unit to update.
 */
namespace Obdero.Contracts.Frontend.Entities.ShippingUnits.UpdateShippingUnits;

public interface IShippingUnitToUpdate
{
}
