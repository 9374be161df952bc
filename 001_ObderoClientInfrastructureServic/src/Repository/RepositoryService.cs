/*
 * Calls the repository-files HTTP endpoints to read file metadata by id or by filter, to download
 * a file's content or thumbnail, and to upload new content for a file. Every method creates a
 * client from the factory under the empty default name, so the relative paths below depend on that
 * client's configured base address. Metadata lookups, searches and uploads are turned into results
 * by ToResultAsync. Downloads copy the media type, file name and content stream into a DTFileData.
 * Any exception, including cancellation, is caught, logged with the method name and returned as a
 * failed result carrying the exception message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Repository.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesData;
using Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesMetadata;
using Obdero.ErpShared.Enums.RepositoryFiles;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Repository
{
    internal sealed class RepositoryService : IRepositoryService
    {
        /// <summary>
        /// {0} is the repository file id, so id 42 gives repository-files/42.
        /// </summary>
        private const string _GET_REPOSITORY_FILE_METADATA_BY_ID = "repository-files/{0}";
        private const string _GET_REPOSITORY_FILE_METADATA = "repository-files/";
        /// <summary>
        /// Shared by the GET download and the PUT upload; only the HTTP method differs.
        /// </summary>
        private const string _REPOSITORY_FILE_DATA = "repository-files/{0}/data";
        /// <summary>
        /// {1} takes the optional size query built by GetRepositoryFileThumbnailByIdAsync, or an
        /// empty string.
        /// </summary>
        private const string _GET_REPOSITORY_FILE_THUMBNAIL = "repository-files/{0}/thumbnail{1}";

        private readonly ILogger<RepositoryService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public RepositoryService(ILogger<RepositoryService> logger,
                                  IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        public async Task<IResult<IRepositoryFileMetadata>> GetRepositoryFileMetadataByIdAsync(int repositoryId, CancellationToken cancelToken = default)
        {
            try
            {
                var client = _httpClientFactory.CreateClient("");
                var response = await client.GetAsync(String.Format(_GET_REPOSITORY_FILE_METADATA_BY_ID, repositoryId), cancelToken).ConfigureAwait(false);
                // Deserializes into the concrete DTRepositoryFileMetadata, which satisfies the
                // interface result type.
                return await response.ToResultAsync<DTRepositoryFileMetadata>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Cancellation through cancelToken also lands here, so it yields a failed result
                // rather than an exception.
                var result = DTResult<IRepositoryFileMetadata>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RepositoryService), nameof(GetRepositoryFileMetadataByIdAsync));
                return result;
            }
        }

        public async Task<IResult<IRepositoryFileMetadataCollection>> SearchRepositoryFileMetadataAsync(DTRepositoryFileMetadataCollectionRequest request, CancellationToken cancelToken = default)
        {
            try
            {
                // The keys repeat the request property names one to one.
                var queryParams = new NameValueCollection();
                queryParams.AddRange("ParentIds", request.ParentIds);
                queryParams.AddRange("Names", request.Names);
                queryParams.AddRange("FileExtensions", request.FileExtensions);
                queryParams.AddRange("UserIds", request.UserIds);
                queryParams.AddRange("LegacyInternalTypes", request.LegacyInternalTypes);
                queryParams.AddRange("References1", request.References1);
                queryParams.AddRange("References2", request.References2);
                queryParams.AddRange("References3", request.References3);
                queryParams.AddRange("References4", request.References4);
                queryParams.AddRange("EntityIds", request.EntityIds);
                // Only a ParentRecordTypeId that has a value is added, so a null filter sends no
                // key.
                if (request.ParentRecordTypeId.HasValue)
                    queryParams.Add("ParentRecordTypeId", request.ParentRecordTypeId);

                var queryString = queryParams.ToQueryString();
                // The '?' is appended whether or not any filter was added.
                var url = _GET_REPOSITORY_FILE_METADATA + "?" + queryString;

                var client = _httpClientFactory.CreateClient("");
                var response = await client.GetAsync(url, cancelToken).ConfigureAwait(false);
                return await response.ToResultAsync<DTRepositoryFileMetadataCollection>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                var result = DTResult<IRepositoryFileMetadataCollection>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RepositoryService), nameof(SearchRepositoryFileMetadataAsync));
                return result;
            }
        }

        public async Task<IResult<IRepositoryFilesData>> GetRepositoryFileThumbnailByIdAsync(int repositoryId, int width = 0, CancellationToken cancelToken = default)
        {
            try
            {
                // A width of 0 means no size. For example, id 42 with width 200 gives
                // repository-files/42/thumbnail?size=200, and with width 0 it gives
                // repository-files/42/thumbnail.
                var widthString = width != 0 ? string.Format("?size={0}", width) : string.Empty;
                var url = string.Format(_GET_REPOSITORY_FILE_THUMBNAIL, repositoryId, widthString);
                var client = _httpClientFactory.CreateClient("");
                var response = await client.GetAsync(url, cancelToken).ConfigureAwait(false);

                // A missing Content-Type or Content-Disposition header makes these reads throw,
                // and the catch turns that into a failed result. The stream is read from the live
                // response, so callers consume it after this method returns.
                var fileData = new DTFileData()
                {
                    ContentType = response.Content.Headers.ContentType.MediaType,
                    FileName = response.Content.Headers.ContentDisposition.FileName,
                    FileStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false)
                };
                return DTResult<IRepositoryFilesData>.Succeed(fileData);
            }
            catch (Exception e)
            {
                var result = DTResult<IRepositoryFilesData>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RepositoryService), nameof(GetRepositoryFileThumbnailByIdAsync));
                return result;
            }
        }

        public async Task<IResult<IRepositoryFilesData>> GetRepositoryFileDataByIdAsync(int repositoryId, CancellationToken cancelToken = default)
        {
            try
            {
                var url = string.Format(_REPOSITORY_FILE_DATA, repositoryId);
                var client = _httpClientFactory.CreateClient("");
                var response = await client.GetAsync(url, cancelToken).ConfigureAwait(false);

                // Only a success status is read as file content; any other status goes to
                // ToResultAsync to build the result.
                if (response.IsSuccessStatusCode)
                {
                    var fileData = new DTFileData()
                    {
                        ContentType = response.Content.Headers.ContentType.MediaType,
                        FileName = response.Content.Headers.ContentDisposition.FileName,
                        FileStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false)
                    };
                    return DTResult<IRepositoryFilesData>.Succeed(fileData);
                }
                return await response.ToResultAsync<IRepositoryFilesData>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                var result = DTResult<IRepositoryFilesData>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RepositoryService), nameof(GetRepositoryFileDataByIdAsync));
                return result;
            }
        }

        /// <summary>
        /// Takes no cancellation token, so the PUT runs until it completes or the client times out.
        /// </summary>
        public async Task<IResult> UploadFileDataAsync(int fileId, Stream fileStream, string fileName)
        {
            try
            {
                var client = _httpClientFactory.CreateClient("");
                // The factory hands out a new client on each call, so this header stays on this
                // client only.
                client.DefaultRequestHeaders.Add("Accept", "*/*");

                using (var form = new MultipartFormDataContent())
                {
                    // Rewinds so that a stream the caller has just written is sent from its start.
                    // A stream that can't seek throws here, and the method returns a failed
                    // result.
                    fileStream.Position = 0;
                    // Disposing the StreamContent also disposes the caller's fileStream, so the
                    // stream can't be read again after the upload.
                    using (var fileContent = new StreamContent(fileStream))
                    {
                        // Sent as the form field "file", with fileName as the part's file name.
                        form.Add(fileContent, "file", fileName);
                        var response = await client.PutAsync(String.Format(_REPOSITORY_FILE_DATA, fileId), form).ConfigureAwait(false);
                        return await response.ToResultAsync().ConfigureAwait(false);
                    }
                }
            }
            catch (Exception e)
            {
                var result = DTResult.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RepositoryService), nameof(UploadFileDataAsync));
                return result;
            }
        }
    }
}
