using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Licenses.GetTotalLicenses;
using Obdero.ErpShared.Enums;

namespace Obdero.Client.Infrastructure.Services.Api.Licenses;

/// <summary>
/// Reads licence totals for the branch that is currently signed in, so the caller must pass the
/// active branch id.
/// </summary>
public interface ILicenseService
{
    /// <summary>
    /// Retrieves the entitlements and branch count for an entity and application inside a domain.
    /// </summary>
    /// <param name="branchId">The id of the branch that is currently signed In.</param>
    Task<IResult<ITotalLicenses>> GetTotalLicensesAsync(int branchId, int entityId, Obdero.ErpShared.Enums.ApplicationId applicationId,
        CancellationToken cancelToken = default);
}
