/*
 * Request contract for auto-allocating a pick docket; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Dockets.AutoAllocatePickDocket;

public interface IAutoAllocatePickDocketRequest
{
}
