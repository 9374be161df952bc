/*
 * Wraps the fleet endpoints of an HTTP API as async calls that return result objects instead of
 * throwing. Each method formats a relative path from a route template and the fleet id, creates a
 * client from the factory, sends the request and turns the response into a result through
 * ToResultAsync. Any exception, a cancelled token included, is caught and logged with the service
 * and method names. It is then returned as a failed result carrying the exception message, so
 * callers check the result rather than catch. Calls share no state beyond the injected logger and
 * client factory.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Fleets.GetNextAvailability;
using Obdero.Contracts.Frontend.Fleets.GetRatePerHour;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Fleets
{
	internal sealed class FleetService : IFleetService
	{
		/// <summary>
		/// Route templates take the fleet id as {0}. They are relative paths, so they resolve
		/// against the client's BaseAddress. Without a BaseAddress, HttpClient throws, and the
		/// catch turns that into a failed result.
		/// </summary>
		private const string _FLEET_DETAILS = "fleets/{0}/details";
		private const string _FLEET_AVAILABILITY = "fleets/{0}/availability";
		private const string _FLEET_NEXT_AVAILABILITY = "fleets/{0}/availability/next";
		private const string _FLEET_RATES_PER_HOUR = "fleets/{0}/rates-per-hour";

		private readonly ILogger<FleetService> _logger;
		private readonly IHttpClientFactory _httpClientFactory;

		/// <summary>
		/// Resolves its dependencies from the provider directly. GetRequiredService throws at
		/// construction if the logger or the client factory is not registered.
		/// </summary>
		public FleetService(IServiceProvider serviceProvider)
		{
			_logger = serviceProvider.GetRequiredService<ILogger<FleetService>>();
			_httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
		}

		public async Task<IResult<DTFleetExtendedDetail>> GetFleetExtendedDetailsByIdAsync(int fleetId)
		{
			IResult<DTFleetExtendedDetail> result = null;
			try
			{
				// Creates a fresh unnamed client for each call. ConfigureAwait(false) lets the
				// continuations run without the caller's synchronization context.
				HttpResponseMessage httpResponseMessage = await _httpClientFactory.CreateClient()
					.GetAsync(string.Format(_FLEET_DETAILS, fleetId))
					.ConfigureAwait(false);

				result = await httpResponseMessage.ToResultAsync<DTFleetExtendedDetail>().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				result = DTResult<DTFleetExtendedDetail>.Fail(ex.Message);
				_logger.LogError(ex, "Exception in {service}.{method}", nameof(FleetService), nameof(GetFleetExtendedDetailsByIdAsync));
			}
			return result;
		}

		/// <summary>
		/// The fleet id goes in the path and the request is serialized as the JSON body. Success or
		/// failure comes from ToResultAsync on the response.
		/// </summary>
		public async Task<IResult> UpdateFleetExtendedDetailsByIdAsync(int fleetId, DTUpdateFleetExtendedDetailsRequest updateFleetExtendedDetailsRequest)
		{
			IResult result;
			try
			{
				HttpResponseMessage httpResponseMessage = await _httpClientFactory.CreateClient()
					.PutAsJsonAsync(string.Format(_FLEET_DETAILS, fleetId), updateFleetExtendedDetailsRequest)
					.ConfigureAwait(false);

				result = await httpResponseMessage.ToResultAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				result = DTResult.Fail(ex.Message);
				_logger.LogError(ex, "Exception in {service}.{method}", nameof(FleetService), nameof(UpdateFleetExtendedDetailsByIdAsync));
			}
			return result;
		}

		/// <summary>
		/// Clears availability with a DELETE on the same path that the update sends its PUT to, not
		/// on the next path that the read uses.
		/// </summary>
		public async Task<IResult> ClearFleetNextAvailabilityAsync(int fleetId)
		{
			IResult result;
			try
			{
				HttpResponseMessage httpResponseMessage = await _httpClientFactory.CreateClient()
					.DeleteAsync(string.Format(_FLEET_AVAILABILITY, fleetId))
					.ConfigureAwait(false);

				result = await httpResponseMessage.ToResultAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				result = DTResult.Fail(ex.Message);
				_logger.LogError(ex, "Exception in {service}.{method}", nameof(FleetService), nameof(ClearFleetNextAvailabilityAsync));
			}
			return result;
		}

		/// <summary>
		/// Only this method and the rate-list read pass a cancellation token. Cancelling surfaces
		/// as an exception, which the catch logs and returns as a failed result.
		/// </summary>
		public async Task<IResult<IFleetNextAvailability>> GetFleetNextAvailabilityByIdAsync(int fleetId, CancellationToken cancellationToken)
		{
			IResult<DTFleetNextAvailability> result = null;
			try
			{
				HttpResponseMessage httpResponseMessage = await _httpClientFactory.CreateClient()
					.GetAsync(string.Format(_FLEET_NEXT_AVAILABILITY, fleetId), cancellationToken)
					.ConfigureAwait(false);

				// The concrete result is returned as the interface-typed result that the signature
				// declares.
				result = await httpResponseMessage.ToResultAsync<DTFleetNextAvailability>().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				result = DTResult<DTFleetNextAvailability>.Fail(ex.Message);
				_logger.LogError(ex, "Exception in {service}.{method}", nameof(FleetService), nameof(GetFleetNextAvailabilityByIdAsync));
			}
			return result;
		}

		public async Task<IResult> UpdateFleetNextAvailabilityByIdAsync(int fleetId, DTUpdateFleetNextAvailabilityRequest fleetNextAvailability)
		{
			IResult result;
			try
			{
				HttpResponseMessage httpResponseMessage = await _httpClientFactory.CreateClient()
					.PutAsJsonAsync(string.Format(_FLEET_AVAILABILITY, fleetId), fleetNextAvailability)
					.ConfigureAwait(false);

				result = await httpResponseMessage.ToResultAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				result = DTResult.Fail(ex.Message);
				_logger.LogError(ex, "Exception in {service}.{method}", nameof(FleetService), nameof(UpdateFleetNextAvailabilityByIdAsync));
			}
			return result;
		}

		public async Task<IResult<IEnumerable<IFleetRatePerHour>>> GetFleetRatePerHourByIdAsync(int fleetId, DateTime? latestEffectiveDate, bool latestOnly, CancellationToken cancellationToken)
		{
			IResult<IEnumerable<DTFleetRatePerHour>> result = null;
			try
			{
				// The date is added only when one is given. latestOnly is always sent, as True or
				// False from bool.ToString.
				var nameValueCollection = new NameValueCollection();
				if (latestEffectiveDate.HasValue)
				{
					// The O format writes a round-trip ISO 8601 value, so the full precision of
					// the date is kept in the query.
					nameValueCollection.Add(nameof(latestEffectiveDate), latestEffectiveDate.Value.ToString("O"));
				}
				nameValueCollection.Add(nameof(latestOnly), latestOnly.ToString());
				// The {0} placeholder is filled by the later string.Format call. For fleet 7, the
				// request goes to fleets/7/rates-per-hour? followed by the query text.
				string url = _FLEET_RATES_PER_HOUR + "?" + nameValueCollection.ToQueryString();

				HttpResponseMessage httpResponseMessage = await _httpClientFactory.CreateClient()
					.GetAsync(string.Format(url, fleetId), cancellationToken)
					.ConfigureAwait(false);

				result = await httpResponseMessage.ToResultAsync<IEnumerable<DTFleetRatePerHour>>().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				result = DTResult<IEnumerable<DTFleetRatePerHour>>.Fail(ex.Message);
				_logger.LogError(ex, "Exception in {service}.{method}", nameof(FleetService), nameof(GetFleetRatePerHourByIdAsync));
			}
			return result;
		}

		/// <summary>
		/// Adds a rate by POSTing the JSON body to the same path that the list read uses.
		/// </summary>
		public async Task<IResult> AddFleetRatePerHourByIdAsync(int fleetId, DTAddFleetRatePerHourRequest ratePerHour)
		{
			IResult result;
			try
			{
				HttpResponseMessage httpResponseMessage = await _httpClientFactory.CreateClient()
					.PostAsJsonAsync(string.Format(_FLEET_RATES_PER_HOUR, fleetId), ratePerHour)
					.ConfigureAwait(false);

				result = await httpResponseMessage.ToResultAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				result = DTResult.Fail(ex.Message);
				_logger.LogError(ex, "Exception in {service}.{method}", nameof(FleetService), nameof(AddFleetRatePerHourByIdAsync));
			}
			return result;
		}
	}
}
