/*
 * Request contract for allocating put docket items; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Dockets.AllocatePutDocketItems;

public interface IAllocatePutDocketItemsRequest
{
}
