/*
 * Declares moving a consolidation, by id, to a destination storage bin, returning an untyped
 * wrapped result.
 */
using Obdero.Client.Infrastructure.Wrapper;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateConsolidations
{
    public interface ILicensePlateConsolidationService
    {
        Task<IResult> RelocateConsolidationAsync(int consolidationId, int destinationStorageBinId);
    }
}
