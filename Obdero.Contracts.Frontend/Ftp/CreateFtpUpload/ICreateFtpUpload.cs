/*
 * Empty contract describing an FTP upload to create; no members.
 */
namespace Obdero.Contracts.Frontend.Ftp.CreateFtpUpload;

public interface ICreateFtpUpload
{
}
