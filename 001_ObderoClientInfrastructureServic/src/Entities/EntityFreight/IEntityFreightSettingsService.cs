/*
 * Declares reading an entity's freight settings and saving them back, both returning wrapped
 * results asynchronously.
 */
using Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight
{
    public interface IEntityFreightSettingsService
    {
        Task<IResult<DTEntityFreightSettingsReturned>> GetFreightEntitySettingsAsync(int entityId, CancellationToken cancellationToken);
        /// <summary>
        /// Takes no separate entity id and no cancellation token.
        /// </summary>
        Task<IResult> SaveFreightEntitySettingsAsync(DTEntityFreightSettingsToSave settings);
    }
}
