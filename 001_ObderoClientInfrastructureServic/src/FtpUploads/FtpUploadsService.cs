/*
 * Client for the server's ftp-uploads REST endpoints, with each call made through the HttpClient
 * the factory returns for HttpClientNames.AUTHENTICATED_ERP. The single-step methods check their
 * ids and strings first, gather every message, and return a failed DTResult without sending a
 * request when a check fails. Any exception is logged with the method name and returned as a
 * failed result carrying its message. UploadSingleFileAsync chains these methods in a fixed order:
 * create the upload, register file metadata under its id, PUT the bytes under both ids, then
 * delete the hold. Each step needs an id returned by an earlier one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.CreateUpload;
using Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.GetFtpUploads;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Ftp.CreateFtpFileMetadata;
using Obdero.Contracts.Frontend.Ftp.CreateFtpUpload;
using Obdero.Contracts.Frontend.Ftp.GetFtpUploadMetadata;
using Obdero.Contracts.Frontend.Ftp.GetFtpUploads;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

// ReSharper disable LoopCanBePartlyConvertedToQuery

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads
{
    internal class FtpUploadsService : IFtpUploadsService
    {
        /// <summary>
        /// Relative path template in which {0} is the upload id, so id 12 gives
        /// "ftp-uploads/12/error".
        /// </summary>
        private const string _DELETE_FTP_UPLOAD_ERROR = "ftp-uploads/{0}/error";

        // upload id
        private const string _DELETE_FTP_UPLOAD_HOLD = "ftp-uploads/{0}/hold";

        /// <summary>
        /// {0} receives the filter query string built in GetFtpUploadsByAsync.
        /// </summary>
        private const string _GET_FTP_UPLOADS = "ftp-uploads?{0}";

        /// <summary>
        /// Same path as _POST_FTP_UPLOAD_METADATA: a GET lists an upload's files and a POST adds
        /// one.
        /// </summary>
        private const string _GET_FTP_UPLOADS_METADATA = "ftp-uploads/{0}/files";

        private const string _POST_FTP_UPLOAD = "ftp-uploads";

        private const string _POST_FTP_UPLOAD_METADATA = "ftp-uploads/{0}/files";
        /// <summary>
        /// For upload 12 and file 3 this formats to "ftp-uploads/12/files/3/data".
        /// </summary>
        private const string _PUT_FTP_UPLOAD_FILE = "ftp-uploads/{0}/files/{1}/data"; // upload id, file id
        /// <summary>
        /// Protected, so a subclass can log through the same FtpUploadsService category.
        /// </summary>
        protected readonly ILogger<FtpUploadsService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public FtpUploadsService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<FtpUploadsService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        /// <summary>
        /// Registers one file under an existing upload and returns its new FileId. Each invalid
        /// input adds its own message, so uploadId 0 with a blank extension fails with two
        /// messages. Names and extensions made only of whitespace count as blank. ToResultAsync
        /// reads the response into DTCreateFtpFileMetaDataResponse.
        /// </summary>
        public async Task<IResult<ICreateFtpFileMetadataResponse>> CreateFileMetadataAsync(int uploadId, string fileName, string extension)
        {
            try
            {
                var errors = new List<string>();
                if (uploadId <= 0)
                    errors.Add("Ftp Upload ID must be provided.");
                if (string.IsNullOrWhiteSpace(fileName))
                    errors.Add("Name of file must be provided.");
                if (string.IsNullOrWhiteSpace(extension))
                    errors.Add("Extension of file must be provided.");
                if (!errors.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var request = new DTCreateFtpFileMetaDataRequest
                    {
                        FileName = fileName,
                        Extension = extension
                    };
                    var response = await httpClient.PostAsJsonAsync(string.Format(_POST_FTP_UPLOAD_METADATA, uploadId), request)
                                                   .ConfigureAwait(false);
                    return await response.ToResultAsync<DTCreateFtpFileMetaDataResponse>().ConfigureAwait(false);
                }
                return DTResult<ICreateFtpFileMetadataResponse>.Fail(errors);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(FtpUploadsService), nameof(CreateFileMetadataAsync));
                return DTResult<ICreateFtpFileMetadataResponse>.Fail(e.Message);
            }
        }

        /// <summary>
        /// Creates an upload record for a site and entity and returns its FtpUploadId. ParentId and
        /// ParentRecordTypeId must be given together. Both null passes, and both set must each be
        /// above zero. If only one is set, for example parentId 5 with a null type, the pairing
        /// message is added and the value checks are skipped.
        /// </summary>
        public async Task<IResult<ICreateFtpUploadResponse>> CreateFtpUploadAsync(int ftpSiteId, int entityId, int? parentId, int? parentRecordTypeId)
        {
            try
            {
                var errors = new List<string>();

                if (ftpSiteId <= 0)
                    errors.Add("Ftp Site ID must be valid.");

                if (entityId <= 0)
                    errors.Add("Entity ID must be valid.");

                if (parentId.HasValue != parentRecordTypeId.HasValue)
                    errors.Add("parentId and parentRecordTypeId need to be either be both or neither populated.");
                else if (parentId.HasValue) // and the other is also not null
                {
                    if (parentId.Value <= 0)
                        errors.Add("invalid parentId");
                    if (parentRecordTypeId.Value <= 0)
                        errors.Add("invalid parentRecordTypeId");
                }

                if (!errors.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    // The nullable parent ids are sent as they are, so a pair of nulls reaches the
                    // server as nulls.
                    var response = await httpClient.PostAsJsonAsync(_POST_FTP_UPLOAD, new DTCreateFtpUploadRequest
                                                   {
                                                       FtpSiteId = ftpSiteId,
                                                       EntityId = entityId,
                                                       ParentId = parentId,
                                                       ParentRecordTypeId = parentRecordTypeId
                                                   }).ConfigureAwait(false);
                    return await response.ToResultAsync<DTCreateFtpUploadResponse>().ConfigureAwait(false);
                }
                return DTResult<ICreateFtpUploadResponse>.Fail(errors);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(FtpUploadsService), nameof(CreateFtpUploadAsync));
                return DTResult<ICreateFtpUploadResponse>.Fail(e.Message);
            }
        }

        /// <summary>
        /// Sends a DELETE to ftp-uploads/{id}/error for a positive id. A zero or negative id fails
        /// without a request.
        /// </summary>
        public async Task<IResult> DeleteFtpUploadErrorAsync(int uploadId)
        {
            try
            {
                if (uploadId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var response = await httpClient.DeleteAsync(string.Format(_DELETE_FTP_UPLOAD_ERROR, uploadId)).ConfigureAwait(false);
                    return await response.ToResultAsync().ConfigureAwait(false);
                }
                return DTResult.Fail("Valid Ftp Upload ID must be provided.");
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(FtpUploadsService), nameof(DeleteFtpUploadErrorAsync));
                return DTResult.Fail(e.Message);
            }
        }

        /// <summary>
        /// Same shape as DeleteFtpUploadErrorAsync but aimed at the hold path.
        /// UploadSingleFileAsync calls it last, once the file bytes are stored, and on full success
        /// its result becomes that method's result.
        /// </summary>
        public async Task<IResult> DeleteFtpUploadHoldAsync(int uploadId)
        {
            try
            {
                if (uploadId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var response = await httpClient.DeleteAsync(string.Format(_DELETE_FTP_UPLOAD_HOLD, uploadId)).ConfigureAwait(false);
                    return await response.ToResultAsync().ConfigureAwait(false);
                }
                return DTResult.Fail("Valid Ftp Upload ID must be provided.");
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(FtpUploadsService), nameof(DeleteFtpUploadHoldAsync));
                return DTResult.Fail(e.Message);
            }
        }

        /// <summary>
        /// Lists uploads for one or more entities, with optional filters. A null or empty Entities
        /// fails without a request. A null getUploads throws on the first line and comes back
        /// through the catch as a failed result holding the exception's message.
        /// </summary>
        public async Task<IResult<IFtpUploads>> GetFtpUploadsByAsync(DTFtpGetUploads getUploads, CancellationToken cancelToken)
        {
            try
            {
                if (getUploads.Entities?.Any() == true)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var queryString = new System.Collections.Specialized.NameValueCollection();
                    // All entity ids go under the entityId key. Only the filters that have values
                    // are added after them, so unset filters are not sent at all.
                    queryString.AddRange("entityId", getUploads.Entities);
                    if (getUploads.FromDate.HasValue)
                        queryString.Add("fromDate", getUploads.FromDate.Value.ToString("O"));
                    if (getUploads.ToDate.HasValue)
                        queryString.Add("toDate", getUploads.ToDate.Value.ToString("O"));
                    if (getUploads.IsInError.HasValue)
                        queryString.Add("isInError", getUploads.IsInError.Value.ToString());
                    if (getUploads.IsProcessed.HasValue)
                        queryString.Add("isProcessed", getUploads.IsProcessed.Value.ToString());
                    if (getUploads.IncludeAttachmentCount.HasValue)
                        queryString.Add("includeAttachmentCount", getUploads.IncludeAttachmentCount.Value.ToString());
                    var response = await httpClient.GetAsync(string.Format(_GET_FTP_UPLOADS, queryString.ToQueryString()), cancelToken).ConfigureAwait(false);
                    return await response.ToResultAsync<DTFtpUploads>().ConfigureAwait(false);
                }
                return DTResult<IFtpUploads>.Fail("Entities provided must not be null or empty.");
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(FtpUploadsService), nameof(GetFtpUploadsByAsync));
                return DTResult<IFtpUploads>.Fail(e.Message);
            }
        }

        /// <summary>
        /// Lists the files of one upload, reading the response as a DTFtpUploadMetadata array. A
        /// zero or negative uploadId fails without a request.
        /// </summary>
        public async Task<IResult<IEnumerable<IFtpUploadMetadata>>> GetFtpUploadsMetadataAsync(int uploadId, CancellationToken cancelToken)
        {
            try
            {
                if (uploadId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var response = await httpClient.GetAsync(string.Format(_GET_FTP_UPLOADS_METADATA, uploadId), cancelToken).ConfigureAwait(false);
                    return await response.ToResultAsync<DTFtpUploadMetadata[]>().ConfigureAwait(false);
                }
                return DTResult<IEnumerable<IFtpUploadMetadata>>.Fail("Entities provided must not be null or empty.");
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(FtpUploadsService), nameof(GetFtpUploadsMetadataAsync));
                return DTResult<IEnumerable<IFtpUploadMetadata>>.Fail(e.Message);
            }
        }

        /// <summary>
        /// Uploads one file end to end and returns the result of the step that ended the chain. On
        /// full success that is the hold deletion; otherwise it is the first failure, which is also
        /// logged with its errors joined by commas. Steps already done are not undone, so a failure
        /// after the upload exists sends no request to remove it. fileStream must not be null,
        /// because its Length is read before any check and this method has no catch.
        /// </summary>
        public async Task<IResult> UploadSingleFileAsync(MemoryStream fileStream, string fileName, string extension, int ftpSiteId, int entityId, int? parentId = null, int? parentRecordTypeId = null)
        {
            _logger.LogDebug("File Stream Length: {length}.", fileStream.Length);
            IResult result;
            var ftpUpload = await CreateFtpUploadAsync(ftpSiteId, entityId, parentId, parentRecordTypeId).ConfigureAwait(false);
            if (ftpUpload.HasSucceeded)
            {
                // Value is read only after HasSucceeded, since each step's id feeds the next
                // request.
                var uploadId = ftpUpload.Value.FtpUploadId;
                IResult<ICreateFtpFileMetadataResponse> metadataResult = await CreateFileMetadataAsync(uploadId, fileName, extension).ConfigureAwait(false);
                if (metadataResult.HasSucceeded)
                {
                    var fileId = metadataResult.Value.FileId;
                    result = await PostUploadFileDataAsync(uploadId, fileId, fileStream, fileName).ConfigureAwait(false);
                    if (result.HasSucceeded)
                    {
                        result = await DeleteFtpUploadHoldAsync(uploadId).ConfigureAwait(false);
                        if (!result.HasSucceeded)
                            _logger.LogError("Failed To Release Upload Hold: " + string.Join(",", result.Errors));
                    }
                    else
                        _logger.LogError("Failed To Upload FileData: " + string.Join(",", result.Errors));
                }
                else
                {
                    result = metadataResult;
                    _logger.LogError("Failed To Create Metadata: " + string.Join(",", result.Errors));
                }
            }
            else
            {
                result = ftpUpload;
                _logger.LogError("Failed To Create Upload: " + string.Join(",", result.Errors));
            }

            return result;
        }

        /// <summary>
        /// PUTs the file bytes as multipart form data under the upload and file ids, in a part
        /// named "file" that carries fileName as its file name. Both ids must be positive, while
        /// fileName and fileStream are not checked here.
        /// </summary>
        public async Task<IResult> PostUploadFileDataAsync(int uploadId, int fileId, MemoryStream fileStream, string fileName)
        {
            try
            {
                var errors = new List<string>();
                if (uploadId <= 0)
                    errors.Add("Ftp Upload ID must be valid.");
                if (fileId <= 0)
                    errors.Add("File ID must be valid.");
                if (!errors.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    // The Accept header is added to the client's default headers, so it goes out
                    // with the PUT below.
                    httpClient.DefaultRequestHeaders.Add("Accept", "*/*");
                    using (var form = new MultipartFormDataContent())
                    {
                        fileStream.Position = 0; // Not using ToArray() as that copies the data it has, but the file stream is already full of most likely unnecessary data
                        // Disposing the StreamContent also disposes fileStream, so the caller's
                        // stream cannot be read again after this call.
                        using (var fileContent = new StreamContent(fileStream))
                        {
                            form.Add(fileContent, "file", fileName);
                            var response = await httpClient.PutAsync(string.Format(_PUT_FTP_UPLOAD_FILE, uploadId, fileId), form)
                                                           .ConfigureAwait(false);
                            return await response.ToResultAsync().ConfigureAwait(false);
                        }
                    }
                }
                return DTResult<int>.Fail(errors);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(FtpUploadsService), nameof(PostUploadFileDataAsync));
                return DTResult.Fail(e.Message);
            }
        }
    }
}
