using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetPickAllocationsForMeasure;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.SubstitutePickAllocations;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations;

/// <summary>
/// Pick screen calls on individual pick allocations. Measuring comes before confirming the stock on
/// an allocation.
/// </summary>
public interface IPickAllocationService
{
    /// <summary>
    /// Pick screen. Update pick allocations serial numbers.
    /// </summary>
    Task<IResult> UpdatePickAllocationSerialAsync(int pickAllocationId, string serial);
    /// <summary>
    /// For new UI. Pick screen. Get pick allocations.
    /// </summary>
    Task<IResult<DTPickAllocationSearchResults>> SearchPickAllocationsAsync(DTPickAllocationSearchRequest request, CancellationToken cancelToken = default);

    /// <summary>
    /// Pick screen. Substitutes the pick allocation to another license plate.
    /// Substitutes are bulked for same license plate substitution.  If for different license plates, it is processed individually.
    /// </summary>
    Task<IResult<DTSubstitutedPickAllocationCollection>> SubstituteAsync(IEnumerable<int> pickAllocationIds, int licensePlateId);

    /// <summary>
    /// Pick screen. Get pick allocations for measure. These are the pick to be measured.
    /// </summary>
    Task<IResult<DTPickAllocationForMeasureCollection>> GetPickAllocationsForMeasureAsync(IEnumerable<int> licensePlateIds, CancellationToken cancelToken = default);

    /// <summary>
    /// Pick screen. Confirms that the pick allocation has been measured, so we can confirm the pick allocation stock.
    /// </summary>
    Task<IResult> MeasureAsync(int pickAllocationId);

    /// <summary>
    /// Pick screen. 
    /// </summary>
    Task<IResult> UnmeasureAsync(int pickAllocationId);

    /// <summary>
    /// Pick screen. Confirms the pick.
    /// </summary>
    Task<IResult> ConfirmAsync(IEnumerable<int> pickAllocationIds);

    /// <summary>
    /// Pick screen. Get substitutable stock for the pick allocation
    /// </summary>
    Task<IResult<ISubstitutableStockCollection>> GetSubstitutableStockAsync(int pickAllocationId, int? overrideMinimumAvailableBaseQuantity = null, CancellationToken cancelToken = default);
}
