/*
 * Declares operations to list an entity's custom photo requirements and to create, update and
 * delete single requirements.
 */
using Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.GetDriverCustomPhotoRequirements;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements
{
    public interface ICustomPhotoRequirementService
    {
        /// <summary>
        /// includeInactive defaults to false, and this is the only member that accepts a
        /// cancellation token.
        /// </summary>
        Task<IResult<ICustomPhotoRequirements>> GetCustomPhotoRequirementsAsync(int entityId, bool includeInactive = false, CancellationToken cancelToken = default);
        Task<IResult> CreateAsync(DTCreateCustomPhotoRequirementRequest request);
        /// <summary>
        /// Update and delete are addressed by requirement id alone, with no entity id.
        /// </summary>
        Task<IResult> UpdateAsync(int requirementId, DTUpdateCustomPhotoRequirementRequest request);
        Task<IResult> DeleteAsync(int requirementId);
    }
}
