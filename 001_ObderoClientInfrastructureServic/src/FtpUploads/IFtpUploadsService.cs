/*
 * Declares FTP upload operations. It covers creating an upload for a site and entity, adding file
 * metadata to it, posting file data, listing uploads and their metadata, and clearing an upload's
 * error or hold. UploadSingleFileAsync takes the site, entity and optional parent arguments
 * together with a stream, file name and extension in one call.
 */
using Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.GetFtpUploads;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Ftp.CreateFtpFileMetadata;
using Obdero.Contracts.Frontend.Ftp.CreateFtpUpload;
using Obdero.Contracts.Frontend.Ftp.GetFtpUploadMetadata;
using Obdero.Contracts.Frontend.Ftp.GetFtpUploads;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads
{
    public interface IFtpUploadsService
    {
        /// <summary>
        /// parentId and parentRecordTypeId are nullable, and in UploadSingleFileAsync they default
        /// to null.
        /// </summary>
        Task<IResult<ICreateFtpUploadResponse>> CreateFtpUploadAsync(int ftpSiteId, int entityId, int? parentId, int? parentRecordTypeId);
        Task<IResult<ICreateFtpFileMetadataResponse>> CreateFileMetadataAsync(int uploadId, string fileName, string extension);
        Task<IResult> DeleteFtpUploadErrorAsync(int uploadId);
        Task<IResult> DeleteFtpUploadHoldAsync(int uploadId);
        /// <summary>
        /// Filters come from a single DTFtpGetUploads object, and the cancellation token is
        /// optional.
        /// </summary>
        Task<IResult<IFtpUploads>> GetFtpUploadsByAsync(DTFtpGetUploads getUploads, CancellationToken cancelToken = default);
        Task<IResult<IEnumerable<IFtpUploadMetadata>>> GetFtpUploadsMetadataAsync(int uploadId, CancellationToken cancelToken = default);
        Task<IResult> UploadSingleFileAsync(MemoryStream fileStream, string fileName, string extension, int ftpSiteId, int entityId, int? parentId = null, int? parentRecordTypeId = null);
        /// <summary>
        /// Addressed by both upload id and file id, and takes the file contents as a MemoryStream.
        /// </summary>
        Task<IResult> PostUploadFileDataAsync(int uploadId, int fileId, MemoryStream fileStream, string fileName);
    }
}
