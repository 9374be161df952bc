/*
 * Empty contract for FTP upload metadata; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.Ftp.GetFtpUploadMetadata;

public interface IFtpUploadMetadata
{
}
