/*
 * API key contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entity.ApiKey;

public interface IApiKey
{
}
