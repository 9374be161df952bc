/*
 * Accounts entity settings contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entities.AccountsEntitySettings;

public interface IAccountsEntitySettings
{
}
