/*
 * Contract with no members for one debtor shipping unit to create.
 */
namespace Obdero.Contracts.Frontend.Debtors.ShippingUnits.CreateShippingUnits;

public interface IShippingUnitToCreate
{
}
