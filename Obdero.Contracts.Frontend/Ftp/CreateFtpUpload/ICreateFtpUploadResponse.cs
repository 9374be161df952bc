/*
 * Carries the integer FtpUploadId returned after creating an FTP upload.
 */
namespace Obdero.Contracts.Frontend.Ftp.CreateFtpUpload;

public interface ICreateFtpUploadResponse
{
    int FtpUploadId { get; }
}
