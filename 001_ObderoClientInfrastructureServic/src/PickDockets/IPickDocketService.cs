using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;
using Obdero.Contracts.Frontend.PickDockets.CreateShippingRecordForDocket;
using Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;
using Obdero.Contracts.Frontend.PickDockets.GeneratePickDocketGroupLabels;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets;

/// <summary>
/// Pick docket calls. Group labels are created from docket ids and deleted by their label strings.
/// </summary>
public interface IPickDocketService
{
    /// <summary>
    /// For new UI. Pick screen. Substitution through expedited option (prompted when no source stock is found on automated pick rule)
    /// </summary>
    Task<IResult<ISubstitutedPickAllocationCollection>> AutoSubstitutePickDocketAsync(int docketId, int licensePlateId);

    /// <summary>
    /// Pick screen. Create shipping record for docket.
    /// </summary>
    Task<IResult<ICreatedShippingRecordForDocket>> CreateShippingRecordAsync(int docketId);

    /// <summary>
    /// Pick screen. Get active group Pick/Label
    /// </summary>
    Task<IResult<IActivePickGroupCollection>> GetActiveGroupPicksAsync(IEnumerable<int> warehouseIds = null, CancellationToken cancelToken = default);

    /// <summary>
    /// Pick screen. Generate Group Pick/Label
    /// </summary>
    Task<IResult<IGeneratedPickDocketGroupLabels>> GenerateGroupLabelsAsync(IEnumerable<int> docketIds);

    /// <summary>
    /// Pick screen. Delete active group pick
    /// </summary>
    Task<IResult> DeleteGroupLabelsAsync(IEnumerable<string> groupPickLabels);
}
