/*
 * Exposes the FTP site list as an enumerable of IFtpSite.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Ftp.GetFtpSites;

public interface IFtpSites
{
    IEnumerable<IFtpSite> FtpSites { get; }
}
