/*
 * Reads and writes per-application purchase-order approval limits for a user role over HTTP,
 * returning IResult values instead of throwing. Both methods fill the same route template with the
 * role id. The read sends the application ids as query parameters in a GET, and the write sends
 * the update body as JSON in a PUT. Each response is disposed once ToResultAsync has read it, and
 * any exception is logged and turned into a failed result carrying its message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.UserRoles.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.UserRoles.DTClasses.GetUserRolePurchaseOrderApprovalLimit;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PurchaseOrder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.UserRoles
{
    internal sealed class UserRoleService : IUserRoleService
    {
        private readonly ILogger<UserRoleService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public UserRoleService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<UserRoleService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        /// <summary>
        /// string.Format fills {0} with the role id; for role 7 the path becomes
        /// user-roles/7/purchase-order-approval-limit.
        /// </summary>
        private const string _PURCHASE_ORDER_APPROVAL_LIMIT = "user-roles/{0}/purchase-order-approval-limit";

        public async Task<IResult<IUserRolePurchaseOrderApprovalLimitCollection>> GetUserRolePurchaseOrderApprovalLimitAsync(
            int userRoleId,
            IReadOnlyCollection<int> applicationIds,
            CancellationToken cancelToken = default)
        {
            try
            {
                var client = _httpClientFactory.CreateClient();
                var queryParams = new System.Collections.Specialized.NameValueCollection();
                // nameof yields the key applicationIds, so renaming this parameter changes the
                // query key the server receives.
                queryParams.AddRange(nameof(applicationIds), applicationIds);

                using var response = await client.GetAsync(
                    string.Format(_PURCHASE_ORDER_APPROVAL_LIMIT, userRoleId) + "?" + queryParams.ToQueryString(),
                    cancelToken
                ).ConfigureAwait(false);
                // Awaiting inside the using scope keeps the response alive until ToResultAsync has
                // finished reading it.
                return await response.ToResultAsync<DTUserRolePurchaseOrderApprovalLimitCollection>()
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Cancellation is not caught separately here, so a cancelled call also comes back
                // as a failed result.
                var result = DTResult<IUserRolePurchaseOrderApprovalLimitCollection>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(UserRoleService), nameof(GetUserRolePurchaseOrderApprovalLimitAsync));
                return result;
            }
        }

        public async Task<IResult> SaveUserRolePurchaseOrderApprovalLimitAsync(
            int userRoleId,
            DTUpdateUserRolePurchaseOrderApprovalLimit updateUserRolePurchaseOrderApprovalLimit)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient();

                // PutAsJsonAsync serializes the body with System.Text.Json web defaults, and no
                // cancellation token is passed, so the caller cannot cancel the PUT.
                using var response = await httpClient
                    .PutAsJsonAsync(
                        string.Format(_PURCHASE_ORDER_APPROVAL_LIMIT, userRoleId),
                        updateUserRolePurchaseOrderApprovalLimit
                    ).ConfigureAwait(false);
                // Only success or failure reaches the caller, because the returned IResult carries
                // no payload.
                return await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(UserRoleService), nameof(SaveUserRolePurchaseOrderApprovalLimitAsync));
                return result;
            }
        }
    }
}
