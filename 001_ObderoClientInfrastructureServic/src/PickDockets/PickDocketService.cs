/*
 * Wraps the pick-docket HTTP endpoints behind IPickDocketService. Each method creates a client
 * from the factory, builds a relative URL and an optional JSON body, sends the request, and turns
 * the response into a result of the matching DT class through ToResultAsync. Any exception,
 * including cancellation, is caught, logged with the class and method names, and returned as a
 * failed result holding the exception message, so callers see failures only through the result.
 * The only state shared between calls is the factory and the logger.
 */
using Microsoft.Extensions.Logging;
using System;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickDockets.GetActivePickDocketGroupLabels;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;
using Obdero.Client.Infrastructure.Extensions;
using IServiceProvider = System.IServiceProvider;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Contracts.Frontend.PickDockets.GeneratePickDocketGroupLabels;
using System.Linq;
using System.Net.Http.Json;
using Obdero.Contracts.Frontend.PickDockets.CreateShippingRecordForDocket;
using Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;
using Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.AutoSubstitutePickDocket;
using DTSubstitutedPickAllocationCollection = Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.AutoSubstitutePickDocket.DTSubstitutedPickAllocationCollection;
using Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.CreateShippingRecord;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets
{
    internal class PickDocketService : IPickDocketService
	{
		/// <summary>
		/// Clients are created per call from this factory rather than held in a field.
		/// </summary>
		private readonly IHttpClientFactory _httpClientFactory;
		private readonly ILogger<PickDocketService> _logger;

		/// <summary>
		/// Dependencies are pulled from the provider. GetRequiredService throws if the factory or
		/// logger is not registered, so construction fails instead of a later call.
		/// </summary>
		public PickDocketService(IServiceProvider serviceProvider)
		{

			_httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
			_logger = serviceProvider.GetRequiredService<ILogger<PickDocketService>>();
		}

		public async Task<IResult<ISubstitutedPickAllocationCollection>> AutoSubstitutePickDocketAsync(int docketId, int licensePlateId)
		{
			try
			{
				// This is the unnamed client, so the relative paths below depend on a base address
				// configured for the default client.
				var httpClient = _httpClientFactory.CreateClient();

				var request = new DTAutoSubstitutePickDocketRequest
				{
					LicensePlateId = licensePlateId
				};

				var httpResponse = await httpClient.PostAsJsonAsync($"pick-dockets/{docketId}/pick-allocations/auto-substitute", request).ConfigureAwait(false);
				// The response is deserialized as the concrete collection so that its typed list
				// can be populated, then returned through the interface.
				var result = await httpResponse.ToResultAsync<DTSubstitutedPickAllocationCollection>().ConfigureAwait(false);
				return result;
			}
			catch (Exception ex)
			{
				var result = DTResult<ISubstitutedPickAllocationCollection>.Fail(ex.Message);
				this._logger.LogError(ex, "Exception in {class}.{method}", nameof(PickDocketService), nameof(AutoSubstitutePickDocketAsync));
				return result;
			}
		}

		public async Task<IResult<ICreatedShippingRecordForDocket>> CreateShippingRecordAsync(int docketId)
		{
			try
			{
				var httpClient = _httpClientFactory.CreateClient();

				// Null content sends a POST with no body, so the docket id in the route is the
				// only input.
				var httpResponse = await httpClient.PostAsync($"pick-dockets/{docketId}/shipping-record", null).ConfigureAwait(false);
				var result = await httpResponse.ToResultAsync<DTCreatedShippingRecordForDocket>().ConfigureAwait(false);
				return result;
			}
			catch (Exception ex)
			{
				var result = DTResult<ICreatedShippingRecordForDocket>.Fail(ex.Message);
				this._logger.LogError(ex, "Exception in {class}.{method}", nameof(PickDocketService), nameof(CreateShippingRecordAsync));
				return result;
			}

		}

		public async Task<IResult<IActivePickGroupCollection>> GetActiveGroupPicksAsync(IEnumerable<int> warehouseIds = null, CancellationToken cancelToken = default)
		{
			try
			{
				var httpClient = _httpClientFactory.CreateClient();
				var queryString = new System.Collections.Specialized.NameValueCollection();
				// Each warehouse id adds its own warehouseId entry, so ids 3 and 7 put the key in
				// twice; a null sequence adds no entries.
				if (warehouseIds != null)
				{
					foreach (int warehouseId in warehouseIds)
					{
						queryString.Add("warehouseId", warehouseId);
					}
				}
				// The token reaches only this send. Cancellation surfaces as an exception and is
				// turned into a failed result in the catch, like any other error.
				var httpResponse = await httpClient.GetAsync("pick-dockets/active-groups?" + queryString.ToQueryString(), cancelToken).ConfigureAwait(false);
				var result = await httpResponse.ToResultAsync<DTClasses.GetActivePickDocketGroups.DTActivePickGroupCollection>().ConfigureAwait(false);
				return result;
			}
			catch (Exception ex)
			{
				var result = DTResult<IActivePickGroupCollection>.Fail(ex.Message);
				this._logger.LogError(ex, "Exception in {class}.{method}", nameof(PickDocketService), nameof(GetActiveGroupPicksAsync));
				return result;
			}
		}

		public async Task<IResult<IGeneratedPickDocketGroupLabels>> GenerateGroupLabelsAsync(
			IEnumerable<int> docketIds
			)
		{
			try
			{
				var client = this._httpClientFactory.CreateClient();
				// ToArray materializes the ids once before serializing; a null sequence throws
				// here and comes back as a failed result.
				var request = new DTClasses.GenerateGroupLabels.DTGeneratePickDocketGroupLabelsRequest
				{
					DocketIds = docketIds.ToArray()
				};
				var httpResponse = await client.PostAsJsonAsync("pick-dockets/generate-groups", request).ConfigureAwait(false);
				var result = await httpResponse.ToResultAsync<DTClasses.GenerateGroupLabels.DTGeneratedPickDocketGroupLabels>().ConfigureAwait(false);
				return result;
			}
			catch (Exception ex)
			{
				var result = DTResult<IGeneratedPickDocketGroupLabels>.Fail(ex.Message);
				this._logger.LogError(ex, "Exception in {class}.{method}", nameof(PickDocketService), nameof(GenerateGroupLabelsAsync));
				return result;
			}
		}

		public async Task<IResult> DeleteGroupLabelsAsync(IEnumerable<string> groupPickLabels)
		{
			try
			{
				var client = this._httpClientFactory.CreateClient();
				// The labels are copied to an array once; a null sequence throws here and is
				// returned as a failed result.
				var request = new DTClasses.GenerateGroupLabels.DTDeletePickDocketGroupLabelsRequest
				{
					GroupPickLabels = groupPickLabels.ToArray()
				};
				var httpResponse = await client.PostAsJsonAsync("pick-dockets/delete-groups", request).ConfigureAwait(false);
				// The non-generic ToResultAsync is used because only success or failure is
				// reported back to the caller.
				var result = await httpResponse.ToResultAsync().ConfigureAwait(false);
				return result;
			}
			catch (Exception ex)
			{
				var result = DTResult<IGeneratedPickDocketGroupLabels>.Fail(ex.Message);
				this._logger.LogError(ex, "Exception in {class}.{method}", nameof(PickDocketService), nameof(DeleteGroupLabelsAsync));
				return result;
			}
		}

	}
}
