/*
 * Declares cancelling a container pre-advice by id, returning an IResult.
 */
using Obdero.Client.Infrastructure.Wrapper;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.ContainerPreAdvices;

public interface IContainerPreAdviceService
{
    Task<IResult> CancelPreAdviceAsync(int preAdviceId);
}
