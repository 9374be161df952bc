/*
 * Wraps the FTP-site list. The explicit interface member returns the same concrete sequence, typed
 * as IFtpSite.
 */
using Obdero.Contracts.Frontend.Ftp.GetFtpSites;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.FtpSites.DTClasses.GetFtpSite
{
    public sealed class DTFtpSites : IFtpSites
    {
        public IEnumerable<DTFtpSite> FtpSites { get; set; }
        IEnumerable<IFtpSite> IFtpSites.FtpSites => FtpSites;
    }
}
