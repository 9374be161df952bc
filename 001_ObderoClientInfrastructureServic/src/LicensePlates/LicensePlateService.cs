/*
 * Client-side calls for license plates: reserving plate numbers, reserving pregenerated numbers,
 * creating plates and searching them. Each method creates a default HttpClient from the factory,
 * posts a JSON body to a relative path and converts the response with ToResultAsync. On any
 * exception it returns a failed result with the message and logs the error. The calls share
 * nothing but the injected factory and logger, so they are independent and may run in any order.
 * Only the search accepts a cancellation token.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses.SearchLicensePlates;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

using _IDTLicensePlateCollection = Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates.ILicensePlateCollection;
using __IReservePregeneratedLicensePlateNumbers = Obdero.Contracts.Frontend.LicensePlates.ReservePregeneratedLicensePlateNumbers.IReservedPregeneratedLicensePlateNumbers;


namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates
{
    sealed class LicensePlateService : ILicensePlateService
    {
        /// <summary>
        /// Relative paths, resolved against the default client's BaseAddress; the pregenerated
        /// reservation uses an inline path rather than a constant.
        /// </summary>
        const string _RESERVE_LICENSE_PLATES_ENDPOINT = "license-plates/reserve";
        const string _CREATE_LICENSE_PLATES_ENDPOINT = "license-plates";
        const string _SEARCH_LICENSE_PLATES_ENDPOINT = "license-plates/search";

        readonly IHttpClientFactory _httpClientFactory;
        readonly ILogger<LicensePlateService> _logger;

        /// <summary>
        /// Both dependencies are required from the provider, so missing registrations throw at
        /// construction.
        /// </summary>
        public LicensePlateService(
            IServiceProvider serviceProvider
        )
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<LicensePlateService>>();
        }

        /// <summary>
        /// Both arguments are posted as given, with no local range check; a zero or negative count
        /// is sent as is.
        /// </summary>
        public async Task<IResult<DTReservedLicensePlateNumbers>> ReserveLicensePlateNumbersAsync(
            int warehouseId,
            int reservationCount
        )
        {
            IResult<DTReservedLicensePlateNumbers> result;

            try
            {
                var response = await _httpClientFactory
                                    .CreateClient()
                                    .PostAsJsonAsync(_RESERVE_LICENSE_PLATES_ENDPOINT, new DTReserveLicensePlateNumbersRequest
                                    {
                                        WarehouseId = warehouseId,
                                        ReservationCount = reservationCount
                                    })
                                    .ConfigureAwait(false);

                result = await response.ToResultAsync<DTReservedLicensePlateNumbers>()
                                        .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<DTReservedLicensePlateNumbers>.Fail(ex.Message);
                _logger.LogError(ex,
                                 "Exception in {class}.{method}",
                                 nameof(LicensePlateService),
                                 nameof(LicensePlateService.ReserveLicensePlateNumbersAsync));
            }

            return result;
        }

        /// <summary>
        /// Declared to return the contract interface, while the response is read as the concrete
        /// DTReservedPregeneratedLicensePlateNumbers.
        /// </summary>
        public async Task<IResult<__IReservePregeneratedLicensePlateNumbers>> ReservePregeneratedLicensePlateNumbersAsync(
            int warehouseId,
            int reservationCount
        )
        {
            IResult<__IReservePregeneratedLicensePlateNumbers> result;

            try
            {
                // The body is the same request type the plain reservation sends; only the path
                // differs.
                var response = await _httpClientFactory
                                    .CreateClient()
                                    .PostAsJsonAsync("license-plates/reserve-pregenerated", new DTReserveLicensePlateNumbersRequest
                                    {
                                        WarehouseId = warehouseId,
                                        ReservationCount = reservationCount
                                    })
                                    .ConfigureAwait(false);

                result = await response.ToResultAsync<DTClasses.ReservePregeneratedLicensePlateNumbers.DTReservedPregeneratedLicensePlateNumbers>()
                                        .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<__IReservePregeneratedLicensePlateNumbers>.Fail(ex.Message);
                _logger.LogError(ex,
                                 "Exception in {class}.{method}",
                                 nameof(LicensePlateService),
                                 nameof(LicensePlateService.ReservePregeneratedLicensePlateNumbersAsync));
            }

            return result;
        }

        /// <summary>
        /// The caller builds the whole request, including the plates to create, and this method
        /// posts it unchanged.
        /// </summary>
        public async Task<IResult<DTCreatedLicensePlates>> CreateLicensePlateNumbersAsync(DTCreateLicensePlatesRequest createLicensePlatesRequest)
        {
            IResult<DTCreatedLicensePlates> result;

            try
            {
                var response = await _httpClientFactory
                                    .CreateClient()
                                    .PostAsJsonAsync(_CREATE_LICENSE_PLATES_ENDPOINT, createLicensePlatesRequest)
                                    .ConfigureAwait(false);

                result = await response.ToResultAsync<DTCreatedLicensePlates>()
                                        .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<DTCreatedLicensePlates>.Fail(ex.Message);
                _logger.LogError(ex,
                                 "Exception in {class}.{method}",
                                 nameof(LicensePlateService),
                                 nameof(LicensePlateService.CreateLicensePlateNumbersAsync));
            }

            return result;
        }

        /// <summary>
        /// The result is built as the concrete DTLicensePlateCollection and returned as the
        /// contract interface. Cancellation is not handled separately here: a cancelled token
        /// surfaces as an exception and becomes a failed result with its message, logged as an
        /// error.
        /// </summary>
        public async Task<IResult<_IDTLicensePlateCollection>> SearchLicensePlatesAsync(DTSearchLicensePlatesRequest request, CancellationToken cancelToken = default)
        {
            IResult<DTLicensePlateCollection> result;

            try
            {
                // The only call in this class that forwards a cancellation token; ToResultAsync
                // receives none.
                var response = await _httpClientFactory
                                    .CreateClient()
                                    .PostAsJsonAsync(_SEARCH_LICENSE_PLATES_ENDPOINT, request, cancelToken)
                                    .ConfigureAwait(false);

                result = await response.ToResultAsync<DTLicensePlateCollection>()
                                        .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<DTLicensePlateCollection>.Fail(ex.Message);
                // The log names the class and method as structured values, so entries from the
                // four methods can be told apart.
                _logger.LogError(ex,
                                 "Exception in {class}.{method}",
                                 nameof(LicensePlateService),
                                 nameof(LicensePlateService.SearchLicensePlatesAsync));
            }

            return result;
        }
    }
}
