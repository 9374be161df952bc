/*
 * FTP protocol variants numbered 1 to 4, with Display names spelling out SFTP and the implicit and
 * explicit TLS/SSL modes; 0 names none.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Ftp
{
    public enum TransferType
    {
        [Display(Name = "FTP")]
        FTP = 1,
        [Display(Name = "SSH FTP (SFTP)")]
        SFTP = 2,
        [Display(Name = "FTP TLS/SSL Implicit encryption")]
        FTPImplicitEncryption = 3,
        [Display(Name = "FTP TLS/SSL Explicit encryption")]
        FTPExplicitEncryption = 4
    }
}
