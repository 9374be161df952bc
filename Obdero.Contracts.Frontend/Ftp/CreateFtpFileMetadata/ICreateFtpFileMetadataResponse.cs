/*
 * Carries the integer FileId returned after FTP file metadata creation.
 */
namespace Obdero.Contracts.Frontend.Ftp.CreateFtpFileMetadata;

public interface ICreateFtpFileMetadataResponse
{
    int FileId { get; }
}
