/*
 * Body that CreateFileMetadataAsync posts to register one file, by name and extension, under an
 * upload.
 */
using Obdero.Contracts.Frontend.Ftp.CreateFtpFileMetadata;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.CreateUpload
{
    internal sealed class DTCreateFtpFileMetaDataRequest : ICreateFtpFileMetadataRequest
    {
        public string FileName { get; set; }
        public string Extension { get; set; }
    }
}
