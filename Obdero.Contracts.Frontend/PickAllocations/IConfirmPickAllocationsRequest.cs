/*
 * Empty request contract for confirming pick allocations; declares no members.
 */
namespace Obdero.Contracts.Frontend.PickAllocations;

public interface IConfirmPickAllocationsRequest
{
}
