/*
 * Client for consignment endpoints that deletes or creates attachments, lists attachment metadata
 * and fetches one consignment. Each call builds a relative route from a constant template, sends
 * it through the default client from IHttpClientFactory, and converts the reply with ToResultAsync
 * into a typed IResult backed by an internal DT class. Exceptions are logged with the class and
 * method name and returned as DTResult failures holding only the message. The only shared state is
 * the injected logger and factory, so the methods do not depend on one another.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Consignments;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Consignments
{
    internal sealed class ConsignmentService : IConsignmentService
    {
        /// <summary>
        /// Used both to read metadata and to post new attachments; the HTTP verb chooses the
        /// action.
        /// </summary>
        private const string _GET_OR_POST_CONSIGNMENT_ATTACHMENTS = "consignments/{0}/attachments";
        /// <summary>
        /// Takes the consignment id, then the file id: consignmentId 7 and fileId 3 give
        /// consignments/7/attachments/3.
        /// </summary>
        private const string _DELETE_CONSIGNMENT_ATTACHMENT_BY_IDS = "consignments/{0}/attachments/{1}";
        private const string _GET_CONSIGNMENT_BY_ID = "consignments/{0}";

        private readonly ILogger<ConsignmentService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public ConsignmentService(ILogger<ConsignmentService> logger, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// No cancellation token is accepted, so the delete runs until it completes or the client
        /// times out.
        /// </summary>
        public async Task<IResult> DeleteConsignmentAttachmentsByIdAsync(int consignmentId, int fileId)
        {
            IResult result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var endpoint = string.Format(_DELETE_CONSIGNMENT_ATTACHMENT_BY_IDS, consignmentId, fileId);
                var response = await httpClient.DeleteAsync(endpoint).ConfigureAwait(false);

                result = await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ConsignmentService), nameof(DeleteConsignmentAttachmentsByIdAsync));
            }

            return result;
        }

        /// <summary>
        /// The whole array is posted as one JSON body; the reply is read as
        /// DTCreatedConsignmentAttachments, whose CreatedFiles hold the new file ids.
        /// </summary>
        public async Task<IResult<ICreatedConsignmentAttachments>> CreateConsignmentAttachmentsByIdAsync(int consignmentId, DTCreateConsignmentAttachments[] attachments)
        {
            IResult<ICreatedConsignmentAttachments> result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var endpoint = string.Format(_GET_OR_POST_CONSIGNMENT_ATTACHMENTS, consignmentId);
                var response = await httpClient.PostAsJsonAsync(endpoint, attachments).ConfigureAwait(false);

                result = await response.ToResultAsync<DTCreatedConsignmentAttachments>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<ICreatedConsignmentAttachments>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ConsignmentService), nameof(CreateConsignmentAttachmentsByIdAsync));
            }

            return result;
        }

        public async Task<IResult<IConsignmentAttachmentMetadataCollection>> GetConsignmentAttachmentsMetadataByIdAsync(int consignmentId, CancellationToken cancelToken = default)
        {
            IResult<IConsignmentAttachmentMetadataCollection> result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var endpoint = string.Format(_GET_OR_POST_CONSIGNMENT_ATTACHMENTS, consignmentId);
                var response = await httpClient.GetAsync(endpoint, cancelToken).ConfigureAwait(false);

                // The body is read into the DT collection class; callers see it only through
                // IConsignmentAttachmentMetadataCollection.
                result = await response.ToResultAsync<DTConsignmentAttachmentMetadataCollection>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<IConsignmentAttachmentMetadataCollection>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ConsignmentService), nameof(GetConsignmentAttachmentsMetadataByIdAsync));
            }

            return result;
        }

        /// <summary>
        /// A cancelled token raises inside the try, so it comes back as a failed result and an
        /// error log instead of propagating.
        /// </summary>
        public async Task<IResult<IConsignment>> GetConsignmentByIdAsync(int consignmentId, CancellationToken cancelToken = default)
        {
            IResult<IConsignment> result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var endpoint = string.Format(_GET_CONSIGNMENT_BY_ID, consignmentId);
                var response = await httpClient.GetAsync(endpoint, cancelToken).ConfigureAwait(false);

                result = await response.ToResultAsync<DTConsignment>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<IConsignment>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ConsignmentService), nameof(GetConsignmentByIdAsync));
            }

            return result;
        }
    }
}
