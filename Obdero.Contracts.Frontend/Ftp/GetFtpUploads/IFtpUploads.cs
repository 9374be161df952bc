/*
 * Exposes FTP upload entries as an enumerable sequence of IFtpUpload.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Ftp.GetFtpUploads;

public interface IFtpUploads
{
    IEnumerable<IFtpUpload> FtpUploads { get; }
}
