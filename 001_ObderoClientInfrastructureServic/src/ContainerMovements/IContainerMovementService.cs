/*
 * Declares async container movement operations. Movements for an entity can be queried with
 * optional branch, status and container number filters, and holds can be read and updated. A
 * movement can be cancelled or looked up by its id. Results come as IResult wrappers, and only the
 * two read methods accept a cancellation token.
 */
using Obdero.Client.Infrastructure.Services.Api.ContainerMovements.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.ContainerMovements;
using Obdero.ErpShared.Enums.Freight.Wharf;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.ContainerMovements;

public interface IContainerMovementService
{
    Task<IResult<IContainerMovementCollection>> GetContainerMovementsAsync(int entityId, IEnumerable<int> branchIds = null, IEnumerable<ContainerMovementStatus> statuses = null, string containerNumber = null, CancellationToken cancelToken = default);
    Task<IResult<IContainerMovementHolds>> GetContainerMovementHoldsAsync(int id, CancellationToken cancelToken = default);
    Task<IResult> CancelContainerMovementAsync(int movementId);
    Task<IResult> LookupContainerMovementsAsync(int movementId);
    Task<IResult> UpdateContainerMovementHoldsAsync(DTContainerMovementHolds holds);
}
