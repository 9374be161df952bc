using Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Freight.LinehaulManifests;
using Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests;

/// <summary>
/// Manifest lifecycle calls. Arrive and depart change the manifest's state, and their results
/// should be checked before moving the manifest on.
/// </summary>
public interface ILinehaulManifestService
{
    /// <summary>
    /// Marks a manifest as Arrived.
    /// </summary>
    /// <param name="manifestId">The id of the manifest.</param>
    /// <param name="request">The request.</param>
    Task<IResult> ArriveManifestAsync(int manifestId, DTManifestArriveRequest request);

    /// <summary>
    /// Marks the manifest as Departed.
    /// </summary>
    /// <param name="manifestId">The id of the manifest.</param>
    /// <param name="request">The request.</param>
    /// <param name="cancelToken">THe cancel token.</param>
    Task<IResult<IManifestDepartResult>> DepartManifestAsync(int manifestId, DTManifestDepartRequest request, CancellationToken cancelToken = default);


    /// <summary>
    /// Gets driver checklist information for a manifest.
    /// </summary>
    /// <param name="manifestId">The id of the manifest.</param>
    /// <param name="cancelToken">THe cancel token.</param>
    Task<IResult<IEnumerable<DTDriverChecklistForManifestReturned>>> GetDriverChecklistsAsync(int manifestId, CancellationToken cancelToken = default);

    /// <summary>
    /// Gets checklist items within a driver checklist.
    /// </summary>
    /// <param name="manifestId">The id of the manifest.</param>
    /// <param name="driverChecklistId">The id of the driver checklist within the manfiest.</param>
    /// <param name="cancelToken">THe cancel token.</param>
    Task<IResult<IEnumerable<DTDriverChecklistSelectionForManifestReturned>>> GetDriverChecklistSelectionsAsync(int manifestId, int driverChecklistId, CancellationToken cancelToken = default);

    /// <summary>
    /// Both ids are nullable so the caller can filter by driver, by fleet or by both. The cancel
    /// token has no default here, so callers must always pass one.
    /// </summary>
    Task<IResult<ILinehaulManifestsForDriver>> GetLinehaulManifestsForDriverAsync(int? driverId, int? fleetId, CancellationToken cancelToken);

    /// <summary>
    /// Creates delivery splits for all deliveries associated with a manifest.
    /// </summary>
    /// <param name="manifestId">The manifest id to create delivery splits for.</param>
    Task<IResult> CreateDeliverySplitsAsync(int manifestId);

	/// <summary>
	/// Allocates all deliveries associated with a manifest.
	/// </summary>
	/// <param name="manifestId">The manifest id to allocate deliveries for.</param>
	Task<IResult> AllocateDeliveriesAsync(int manifestId);
}
