/*
 * Empty request contract for fetching pick allocations for a measure.
 */
namespace Obdero.Contracts.Frontend.PickAllocations.GetPickAllocationsForMeasure;

public interface IGetPickAllocationsForMeasureRequest
{
}
