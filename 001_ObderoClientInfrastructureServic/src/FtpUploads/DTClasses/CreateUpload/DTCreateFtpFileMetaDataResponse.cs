using Obdero.Contracts.Frontend.Ftp.CreateFtpFileMetadata;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.CreateUpload
{
    /// <summary>
    /// View Model class for the response.
    /// </summary>
    internal sealed class DTCreateFtpFileMetaDataResponse : ICreateFtpFileMetadataResponse
    {
        public int FileId { get; set; }
    }
}
