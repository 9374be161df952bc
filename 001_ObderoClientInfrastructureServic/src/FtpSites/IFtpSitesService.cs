/*
 * Declares reading one FTP site by id or listing all sites.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Ftp.GetFtpSites;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.FtpSites
{
    public interface IFtpSitesService
    {
        Task<IResult<IFtpSite>> GetFtpSiteByIdAsync(int ftpSiteId, CancellationToken cancelToken = default);
        /// <summary>
        /// includeInactive has no default, so callers must always supply it.
        /// </summary>
        Task<IResult<IFtpSites>> GetFtpSitesAsync(bool includeInactive, CancellationToken cancelToken = default);
    }
}
