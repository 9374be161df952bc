/*
 * Adds an in-memory cache in front of the FtpSitesService lookup of one FTP site by id.
 * GetFtpSiteByIdAsync looks in the IMemoryCache under a key built from the id and calls the base
 * service only on a miss. It stores the result only when it succeeded, so a failed lookup is tried
 * again on every call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Ftp.GetFtpSites;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;

namespace Obdero.Client.Infrastructure.Services.Api.FtpSites
{
    internal sealed class FtpSitesCachedService : FtpSitesService
    {
        private readonly IMemoryCache _memoryCache;
        private readonly MemoryCacheEntryOptions _memoryCacheOptions;

        public FtpSitesCachedService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            _memoryCache = serviceProvider.GetRequiredService<IMemoryCache>();
            // An entry that goes unread for 30 seconds is dropped, and even an entry that is read
            // steadily is dropped 300 seconds after it was set.
            _memoryCacheOptions = new MemoryCacheEntryOptions()
                                 .SetSlidingExpiration(TimeSpan.FromSeconds(30))
                                 .SetAbsoluteExpiration(TimeSpan.FromSeconds(300));
        }

        public override async Task<IResult<IFtpSite>> GetFtpSiteByIdAsync(int ftpSiteId, CancellationToken cancelToken = default)
        {
            string cacheKey = GetFtpSiteSearchCacheKey(ftpSiteId);
            if (!_memoryCache.TryGetValue(cacheKey, out IResult<IFtpSite> result))
            {
                result = await base.GetFtpSiteByIdAsync(ftpSiteId, cancelToken).ConfigureAwait(false);
                if (result.HasSucceeded)
                    _memoryCache.Set(cacheKey, result, _memoryCacheOptions);
            }
            return result;
        }

        private string GetFtpSiteSearchCacheKey(int ftpSiteId)
        {
            // For id 7 the key is "GetFtpSiteByIdAsync,ftpSiteId: 7".
            return $"{nameof(GetFtpSiteByIdAsync)},{nameof(ftpSiteId)}: {ftpSiteId}";
        }
    }
}
