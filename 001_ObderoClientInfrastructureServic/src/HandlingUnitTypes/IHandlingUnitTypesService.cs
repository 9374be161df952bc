/*
 * Declares one read, the handling unit types of an entity, with an optional cancellation token.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.HandlingUnitTypes.GetHandlingUnitTypes;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.HandlingUnitTypes
{
    public interface IHandlingUnitTypesService
    {
        Task<IResult<IHandlingUnitTypes>> GetHandlingUnitTypesAsync(int entityId, CancellationToken cancelToken = default);
    }
}
