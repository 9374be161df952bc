using Obdero.Contracts.Frontend.Ftp.CreateFtpUpload;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.CreateUpload
{
    /// <summary>
    /// View Model class for the response.
    /// </summary>
    internal sealed class DTCreateFtpUploadResponse : ICreateFtpUploadResponse
    {
        /// <summary>
        /// Id the later steps of the upload use in their routes.
        /// </summary>
        public int FtpUploadId { get; set; }
    }
}
