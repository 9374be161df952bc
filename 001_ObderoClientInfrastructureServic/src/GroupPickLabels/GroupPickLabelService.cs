/*
 * Looks up the dockets that carry a given group pick label with one GET to the ERP API, reading
 * the reply as DTDocketWithGroupPickLabelCollection. The call takes no cancellation token.
 * Exceptions are logged with class and method name and come back as a failed result holding the
 * message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.GroupPickLabels.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.GroupPickLabels;

internal sealed class GroupPickLabelService : IGroupPickLabelService
{
    /// <summary>
    /// The label is escaped into the route; a label that matches no group gives 404.
    /// </summary>
    private const string _GET_DOCKETS_BY_GROUP_PICK_LABEL = "group-pick-labels/{0}/dockets";

    private readonly ILogger<GroupPickLabelService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public GroupPickLabelService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<GroupPickLabelService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    public async Task<IResult<IDocketWithGroupPickLabelCollection>> GetDocketsByGroupPickLabelAsync(string groupPickLabel)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // Escaping keeps reserved characters inside one path segment: "A/B 1" becomes
            // "A%2FB%201" instead of adding a segment. A null label makes EscapeDataString throw,
            // and the catch turns that into a failed result.
            using var response = await httpClient.GetAsync(string.Format(_GET_DOCKETS_BY_GROUP_PICK_LABEL, Uri.EscapeDataString(groupPickLabel))).ConfigureAwait(false);
            return await response.ToResultAsync<DTDocketWithGroupPickLabelCollection>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(GroupPickLabelService), nameof(GetDocketsByGroupPickLabelAsync));
            return DTResult<IDocketWithGroupPickLabelCollection>.Fail(ex.Message);
        }
    }
}
