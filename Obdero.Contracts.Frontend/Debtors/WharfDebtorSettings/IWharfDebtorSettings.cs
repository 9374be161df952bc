/*
 * Wharf debtor settings contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Debtors.WharfDebtorSettings;

public interface IWharfDebtorSettings
{
}
