/*
 * Empty request contract for creating FTP file metadata; no members.
 */
namespace Obdero.Contracts.Frontend.Ftp.CreateFtpFileMetadata;

public interface ICreateFtpFileMetadataRequest
{
}
