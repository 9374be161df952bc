/*
 * Empty contract for one FTP site entry; declares no members.
 */
namespace Obdero.Contracts.Frontend.Ftp.GetFtpSites;

public interface IFtpSite
{
}
