/*
 * Contract with no members for one debtor shipping unit to update.
 */
namespace Obdero.Contracts.Frontend.Debtors.ShippingUnits.UpdateShippingUnits;

public interface IShippingUnitToUpdate
{
}
