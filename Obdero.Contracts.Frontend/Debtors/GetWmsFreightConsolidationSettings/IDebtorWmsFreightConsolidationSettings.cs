/*
 * Debtor freight consolidation settings contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Debtors.GetWmsFreightConsolidationSettings;

public interface IDebtorWmsFreightConsolidationSettings
{
}
