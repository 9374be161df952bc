/*
 * Empty contract for one FTP upload entry; declares no members.
 */
namespace Obdero.Contracts.Frontend.Ftp.GetFtpUploads;

public interface IFtpUpload
{
}
