/*
 * Sends geofence and geofence-group requests to the HTTP API and wraps each response in an
 * IResult. Every method creates a client from the factory under the empty name, sends one request,
 * and hands the HttpResponseMessage to the ToResultAsync extension. Any exception raised on the
 * way, such as a network error or a missing base address, is logged with the class and method
 * name. It is then returned as a failed result carrying the exception message, so callers receive
 * a result rather than an exception.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Geofences.GetGeofences;
using Obdero.Contracts.Frontend.GeofenceGroups.GetGeofenceGroups;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences
{
    internal sealed class GeofenceService : IGeofenceService
    {
        private readonly ILogger<GeofenceService> _logger;

        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// GetRequiredService throws when either service is unregistered, so a missing registration
        /// fails when this service is constructed rather than on its first call.
        /// </summary>
        public GeofenceService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<GeofenceService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        public async Task<IResult<int>> CreateGeofenceGroupAsync(DTCreateGeofenceGroupRequest createGeofenceGroupRequest)
        {
            try
            {
                // The empty name selects the factory's default client configuration, so relative
                // paths such as geofence-groups resolve against the base address set there.
                // Without a base address the send throws, and the catch returns a failure.
                var httpClient = _httpClientFactory.CreateClient("");
                // The inner await sends the POST, and the outer one converts the response into an
                // int result through ToResultAsync<int>.
                return await (await httpClient.PostAsJsonAsync("geofence-groups", createGeofenceGroupRequest).ConfigureAwait(false))
                    .ToResultAsync<int>().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(GeofenceService), nameof(CreateGeofenceGroupAsync));
                return DTResult<int>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// The path takes groupId, and the body's own Id is sent without being compared to it. For
        /// example, groupId 5 with a body Id of 7 sends PUT geofence-groups/5 carrying Id 7.
        /// </summary>
        public async Task<IResult> UpdateGeofenceGroupsAsync(int groupId, DTUpdateGeofenceGroupRequest updateGeofenceGroupRequest)
        {
            // Starts null but is always assigned before the return: the try sets it from the
            // response, and the catch sets a failure.
            IResult result = null;

            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var request = await httpClient.PutAsJsonAsync($"geofence-groups/{groupId}", updateGeofenceGroupRequest).ConfigureAwait(false);
                result = await request.ToResultAsync().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);

                _logger.LogError(ex, "Exception in {class}.{method}", nameof(GeofenceService), nameof(UpdateGeofenceGroupsAsync));
            }

            return result;
        }

        public async Task<IResult<int>> CreateGeofenceAsync(DTCreateGeofenceRequest createGeofenceRequest)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");
                return await (await httpClient.PostAsJsonAsync("geofences", createGeofenceRequest).ConfigureAwait(false))
                    .ToResultAsync<int>().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(GeofenceService), nameof(CreateGeofenceAsync));
                return DTResult<int>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Only the request's ID is used, as the path segment, and DeleteAsync sends no body. A
        /// null request throws inside the try and comes back as a failed result.
        /// </summary>
        public async Task<IResult> DeleteGeofenceAsync(DTDeleteGeofenceRequest deleteGeofenceRequest)
        {
            IResult result = null;

            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var request = await httpClient.DeleteAsync($"geofences/{deleteGeofenceRequest.ID}").ConfigureAwait(false);
                result = await request.ToResultAsync().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);

                _logger.LogError(ex, "Exception in {class}.{method}", nameof(GeofenceService), nameof(DeleteGeofenceAsync));
            }

            return result;
        }

        public async Task<IResult> UpdateGeofenceAsync(DTUpdateGeofenceRequest updateGeofenceRequest)
        {
            IResult result = null;

            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                // The request's ID is used for both the path and the JSON body, so the two always
                // agree.
                var request = await httpClient.PutAsJsonAsync($"geofences/{updateGeofenceRequest.ID}", updateGeofenceRequest).ConfigureAwait(false);
                result = await request.ToResultAsync().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);

                _logger.LogError(ex, "Exception in {class}.{method}", nameof(GeofenceService), nameof(UpdateGeofenceAsync));
            }

            return result;
        }

        /// <summary>
        /// Takes the bare id instead of a request object, unlike DeleteGeofenceAsync.
        /// </summary>
        public async Task<IResult> DeleteGeofenceGroupAsync(int id)
        {
            IResult result = null;

            try
            {
                var httpClient = _httpClientFactory.CreateClient("");
                var request = await httpClient.DeleteAsync($"geofence-groups/{id}").ConfigureAwait(false);
                result = await request.ToResultAsync().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);

                _logger.LogError(ex, "Exception in {class}.{method}", nameof(GeofenceService), nameof(DeleteGeofenceGroupAsync));
            }

            return result;
        }

        /// <summary>
        /// Both filters go in the query string, and interpolation writes the bool as True or False.
        /// For example, entityId 12 with includeInactive false gives
        /// geofences?entityId=12&amp;includeInactive=False.
        /// </summary>
        public async Task<IResult<IGeofences>> GetGeofencesAsync(int entityId, bool includeInactive, CancellationToken cancellationToken = default)
        {
            IResult<IGeofences> result = null;

            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                // The token reaches only GetAsync, not ToResultAsync. A cancellation surfaces as
                // an exception, which the catch turns into a failed result instead of letting it
                // propagate.
                var request = await httpClient.GetAsync($"geofences?entityId={entityId}&includeInactive={includeInactive}", cancellationToken).ConfigureAwait(false);
                // Reads into the concrete DTGeofences, which is returned under the IGeofences
                // interface type.
                result = await request.ToResultAsync<DTGeofences>().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                result = DTResult<DTGeofences>.Fail(ex.Message);

                // This template names its property service, where the create and update methods
                // use class, so structured log queries must match both names.
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(GeofenceService), nameof(GetGeofencesAsync));
            }

            return result;
        }

        /// <summary>
        /// Mirrors GetGeofencesAsync against geofence-groups, with the same query formatting and
        /// cancellation behaviour. The concrete DTGeofenceGroups is returned as IGeofenceGroups.
        /// </summary>
        public async Task<IResult<IGeofenceGroups>> GetGeofenceGroupsAsync(int entityId, bool includeInactive, CancellationToken cancellationToken = default)
        {
            IResult<IGeofenceGroups> result = null;

            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var request = await httpClient.GetAsync($"geofence-groups?entityId={entityId}&includeInactive={includeInactive}", cancellationToken).ConfigureAwait(false);
                result = await request.ToResultAsync<DTGeofenceGroups>().ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                result = DTResult<DTGeofenceGroups>.Fail(ex.Message);

                _logger.LogError(ex, "Exception in {service}.{method}", nameof(GeofenceService), nameof(GetGeofenceGroupsAsync));
            }

            return result;
        }
    }
}
