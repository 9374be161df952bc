/*
 * Holds the settings of one FTP site as returned by the FTP-site endpoints, exposed through the
 * IFtpSite contract.
 */
using Obdero.ErpShared.Enums.Ftp;

namespace Obdero.Client.Infrastructure.Services.Api.FtpSites.DTClasses.GetFtpSite
{
    public sealed class DTFtpSite : Obdero.Contracts.Frontend.Ftp.GetFtpSites.IFtpSite
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Port and FileExists are nullable, so an unset value stays distinct from 0 or from the
        /// default member of the enum.
        /// </summary>
        public int? Port { get; set; }
        public TransferType Protocol { get; set; }
        public string Folder { get; set; }
        public string ExtensionFilter { get; set; }
        public bool AutomaticDownload { get; set; }
        public int DownloadInterval { get; set; }
        public string SaveLocation { get; set; }
        public FileExistsAction? FileExists { get; set; }
        public bool Inactive { get; set; }
        public string CreatedBy { get; set; }
    }
}
