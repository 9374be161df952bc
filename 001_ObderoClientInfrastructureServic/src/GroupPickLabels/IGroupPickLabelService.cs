/*
 * Declares a lookup of the dockets that share a group pick label, passed as a string, without a
 * cancellation token.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.GroupPickLabels
{
    public interface IGroupPickLabelService
    {
        Task<IResult<IDocketWithGroupPickLabelCollection>> GetDocketsByGroupPickLabelAsync(string groupPickLabel);
    }
}
