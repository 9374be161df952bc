/*
 * Item type into which GetFtpUploadsMetadataAsync reads the file list of one upload, with one
 * entry per file giving its id, name and extension.
 */
using Obdero.Contracts.Frontend.Ftp.GetFtpUploadMetadata;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.GetFtpUploads
{
    /// <summary>
    /// View Model class for ftp uploads.
    /// </summary>
    public sealed class DTFtpUploadMetadata : IFtpUploadMetadata
    {
        public int FtpUploadId { get; set; }
        public int FileId { get; set; }
        public string Name { get; set; }
        public string FileExtension { get; set; }
    }
}
