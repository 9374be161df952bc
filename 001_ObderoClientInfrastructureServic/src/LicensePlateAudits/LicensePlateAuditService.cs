/*
 * Sends a license plate audit search to the server and returns the outcome as an IResult wrapper
 * instead of throwing. SearchLicensePlateAuditsAsync first requires at least one warehouse ID. It
 * then posts every filter in one DTSearchLicensePlateAuditsRequest and converts the response with
 * ToResultAsync. Caller cancellation yields a successful but empty result; any other exception
 * yields a failure carrying the exception message and is logged. Each call creates its own
 * HttpClient from the factory.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits.DTClasses.SearchLicensePlateAudits;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Inventory.LicensePlate;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits
{
    /// <summary>
    /// Dependencies are resolved from the provider in the constructor, so a missing
    /// IHttpClientFactory or logger registration throws there rather than on the first search.
    /// </summary>
    sealed class LicensePlateAuditService : ILicensePlateAuditService
    {
        readonly IHttpClientFactory _httpClientFactory;
        readonly ILogger<LicensePlateAuditService> _logger;
        readonly IServiceProvider _serviceProvider;

        public LicensePlateAuditService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<LicensePlateAuditService>>();
        }

        /// <summary>
        /// Every filter except warehouseIds is optional and is passed through as given, including
        /// resultLimit. Null filters go into the request as null, and this method adds no checks of
        /// its own on them.
        /// </summary>
        public async Task<IResult<DTLicensePlateAudits>> SearchLicensePlateAuditsAsync(
            IEnumerable<int> warehouseIds,
            IEnumerable<int>? debtorIds = null,
            IEnumerable<int>? creditorIds = null,
            string? licensePlateNumber = null,
            DateTimeOffset? startDate = null,
            DateTimeOffset? endDate = null,
            IEnumerable<AuditJobType>? auditJobTypes = null,
            IEnumerable<int>? pickPutUomIds = null,
            IEnumerable<int>? handlingUomIds = null,
            int? jobId = null,
            string? docketInvoiceNumber = null,
            int? docketSenderReceiverId = null,
            string? docketNumber = null,
            string? docketOrderNumber = null,
            string? docketReference = null,
            string? batch = null,
            string? serial = null,
            string? sscc = null,
            IEnumerable<int>? productIds = null,
            IEnumerable<int>? productGroupIds = null,
            IEnumerable<string>? productGroupNames = null,
            IEnumerable<string>? productCodes = null,
            IEnumerable<string>? accountOwnerNames = null,
            string? thirdPartyReference = null,
            int? resultLimit = null,
            IEnumerable<int>? pickPutProductUomIds = null,
            IEnumerable<int>? handlingProductUomIds = null,
            CancellationToken cancelToken = default
        )
        {
            IResult<DTLicensePlateAudits> result;

            try
            {
                // A null or empty warehouseIds fails without any HTTP call. For null input the
                // null-conditional yields null, and null == true is false. An empty array gives
                // Any() false and also goes to the else branch.
                if (warehouseIds?.Any() == true)
                {
                    // The path is relative, so it resolves against the BaseAddress of the
                    // factory's default client. The token is passed so the caller can abort the
                    // post.
                    var response = await _httpClientFactory
                                        .CreateClient()
                                        .PostAsJsonAsync("license-plate-audits/search", new DTSearchLicensePlateAuditsRequest
                                        {
                                            WarehouseIds = warehouseIds,
                                            DebtorIds = debtorIds,
                                            CreditorIds = creditorIds,
                                            LicensePlateNumber = licensePlateNumber,
                                            StartDate = startDate,
                                            EndDate = endDate,
                                            AuditJobTypes = auditJobTypes,
                                            PickPutUomIds = pickPutUomIds,
                                            HandlingUomIds = handlingUomIds,
                                            JobId = jobId,
                                            DocketInvoiceNumber = docketInvoiceNumber,
                                            DocketSenderReceiverId = docketSenderReceiverId,
                                            DocketNumber = docketNumber,
                                            DocketOrderNumber = docketOrderNumber,
                                            DocketReference = docketReference,
                                            Batch = batch,
                                            Serial = serial,
                                            Sscc = sscc,
                                            ProductIds = productIds,
                                            ProductGroupIds = productGroupIds,
                                            ProductCodes = productCodes,
                                            ProductGroupNames = productGroupNames,
                                            AccountOwnerNames = accountOwnerNames,
                                            ThirdPartyReference = thirdPartyReference,
                                            ResultLimit = resultLimit,
                                            PickPutProductUomIds = pickPutProductUomIds,
                                            HandlingProductUomIds = handlingProductUomIds
                                        }, cancelToken)
                                        .ConfigureAwait(false);

                    // ToResultAsync receives no token, so cancellation after the post completes is
                    // not forwarded to the conversion.
                    result = await response.ToResultAsync<DTLicensePlateAudits>()
                                            .ConfigureAwait(false);
                }
                else
                {
                    result = DTResult<DTLicensePlateAudits>.Fail("At least one Warehouse Id is required.");
                }
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                // Only matches when the caller's own token was cancelled. The success then holds a
                // new DTLicensePlateAudits whose LicensePlateAudits list is not set, so callers
                // must allow for null rather than an empty list. Other
                // OperationCanceledExceptions, such as HttpClient timeouts, fall to the general
                // catch below.
                result = DTResult<DTLicensePlateAudits>.Succeed(new DTLicensePlateAudits());
            }
            catch (Exception ex)
            {
                // Any other exception becomes a failed result carrying the exception message and
                // is logged with the class and method names as structured values.
                result = DTResult<DTLicensePlateAudits>.Fail(ex.Message);
                _logger.LogError(ex,
                                 "Exception in {class}.{method}",
                                 nameof(LicensePlateAuditService),
                                 nameof(LicensePlateAuditService.SearchLicensePlateAuditsAsync));
            }

            return result;
        }
    }
}
