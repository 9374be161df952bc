/*
 * Empty contract for updating a pick allocation's serial; no members.
 */
namespace Obdero.Contracts.Frontend.PickAllocations.UpdatePickAllocationSerial;

public interface IUpdatePickAllocationSerial
{
}
