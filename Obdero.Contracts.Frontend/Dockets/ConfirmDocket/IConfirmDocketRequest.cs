/*
 * Docket confirmation request contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Dockets.ConfirmDocket;

public interface IConfirmDocketRequest
{
}
