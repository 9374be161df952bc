/*
 * Calls four runsheet endpoints on the ERP API: list a runsheet's driver checklists, list one
 * checklist's selections, create a checklist with its selections, and optimise a runsheet. Each
 * method builds a relative URI from a format template, sends the request through a named
 * authenticated client and turns the response into an IResult with ToResultAsync. Any exception in
 * that sequence is logged and returned as a failed result carrying the exception message, so these
 * methods report failure through the result rather than by throwing. The only state shared across
 * calls is the injected client factory and logger.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Runsheets.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;
using Obdero.Contracts.Frontend.Freight.GetDriverChecklistsForRunsheet;
using Obdero.Contracts.Frontend.Freight.GetDriverChecklistSelection;
using Obdero.ErpShared.Enums.Freight.Fleet;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.Runsheets
{
    public sealed class RunsheetService : IRunsheetService
    {
        /// <summary>
        /// The {1} slot takes the checklist type's enum name in lower case, so runsheet 42 gives
        /// "runsheets/42/driver-checklist/" followed by that lowered name.
        /// </summary>
        public const string CREATE_DRIVER_CHECKLIST_AND_SELECTIONS = "runsheets/{0}/driver-checklist/{1}";

        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<RunsheetService> _logger;

        /// <summary>
        /// These templates are relative, so they resolve only against the base address of the named
        /// client.
        /// </summary>
        private const string _DRIVER_CHECKLISTS = "runsheets/{0}/driver-checklists";
        private const string _DRIVER_CHECKLIST_SELECTIONS = "runsheets/{0}/driver-checklists/{1}/selections";
        private const string _OPTIMISE_RUNSHEET_URI = "runsheets/{0}/optimise";

        /// <summary>
        /// GetRequiredService throws when a service is not registered, so a missing registration
        /// makes construction fail rather than a later call.
        /// </summary>
        public RunsheetService(IServiceProvider serviceProvider)
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<RunsheetService>>();
        }

        public async Task<IResult<IEnumerable<DTDriverChecklistForRunsheetReturned>>> GetDriverChecklistsAsync(int runsheetId)
        {
            try {
                // A client is taken from the factory on each call, and the factory pools the
                // underlying handlers.
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // For example, runsheetId 7 gives "runsheets/7/driver-checklists".
                var requestUri = string.Format(_DRIVER_CHECKLISTS, runsheetId);
                var response = await httpClient.GetAsync(requestUri)
                    .ConfigureAwait(false);
                // A non-success response is not thrown here; ToResultAsync decides how the
                // response becomes the typed result.
                return await response.ToResultAsync<IEnumerable<DTDriverChecklistForRunsheetReturned>>()
                    .ConfigureAwait(false);
            } catch (Exception ex) {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(RunsheetService), nameof(GetDriverChecklistsAsync));
                return DTResult<IEnumerable<DTDriverChecklistForRunsheetReturned>>.Fail(ex.Message);
            }
        }

        public async Task<IResult<IEnumerable<DTDriverChecklistSelectionForRunsheetReturned>>> GetDriverChecklistSelectionsAsync(int runsheetId, int driverChecklistId)
        {
            try {
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // For example, runsheet 7 and checklist 3 give
                // "runsheets/7/driver-checklists/3/selections".
                var requestUri = string.Format(_DRIVER_CHECKLIST_SELECTIONS, runsheetId, driverChecklistId);
                var response = await httpClient.GetAsync(requestUri)
                    .ConfigureAwait(false);
                return await response.ToResultAsync<IEnumerable<DTDriverChecklistSelectionForRunsheetReturned>>()
                    .ConfigureAwait(false);
            } catch (Exception ex) {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(RunsheetService), nameof(GetDriverChecklistSelectionsAsync));
                return DTResult<IEnumerable<DTDriverChecklistSelectionForRunsheetReturned>>.Fail(ex.Message);
            }
        }

        public async Task<IResult> CreateDriverChecklistAndSelectionsAsync(int runsheetId, ICreateDriverChecklistRequest request, DriverChecklistType checklistType)
        {
            try {
                // ToLower uses the current culture when lowering the enum name.
                var requestUri = string.Format(CREATE_DRIVER_CHECKLIST_AND_SELECTIONS, runsheetId, checklistType.ToString().ToLower());
                // The request is serialised as the JSON body of the POST.
                var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).PostAsJsonAsync(requestUri, request)
                    .ConfigureAwait(false);
                // The non-generic ToResultAsync is used because no payload is expected back.
                return await response.ToResultAsync()
                    .ConfigureAwait(false);
            } catch (Exception ex) {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(RunsheetService), nameof(CreateDriverChecklistAndSelectionsAsync));
                return DTResult<IEnumerable<DTDriverChecklistSelectionForRunsheetReturned>>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// The token is passed only to the POST itself; a cancellation surfaces as an exception and
        /// is returned as a failed result by the catch below.
        /// </summary>
        public async Task<IResult> OptimiseRunsheetAsync(int runsheetId, CancellationToken cancelToken = default)
        {
            try {
                var requestUri = string.Format(_OPTIMISE_RUNSHEET_URI, runsheetId);
                // Null content sends the POST without a body; the runsheet id in the path is the
                // only input.
                var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).PostAsync(requestUri, null, cancelToken)
                    .ConfigureAwait(false);
                return await response.ToResultAsync()
                    .ConfigureAwait(false);
            } catch (Exception ex) {
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(RunsheetService), nameof(OptimiseRunsheetAsync));

                return DTResult.Fail(ex.Message);
            }
        }
    }
}
