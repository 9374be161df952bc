/*
 * JSON body that CreateFtpUploadAsync posts to create an upload. That method sends ParentId and
 * ParentRecordTypeId either both set or both null.
 */
using Obdero.Contracts.Frontend.Ftp.CreateFtpUpload;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.CreateUpload
{
    /// <summary>
    /// View Model class of the request.
    /// </summary>
    internal sealed class DTCreateFtpUploadRequest : ICreateFtpUpload
    {
        public int FtpSiteId { get; set; }
        public int EntityId { get; set; }
        public int? ParentId { get; set; }
        public int? ParentRecordTypeId { get; set; }
    }
}
