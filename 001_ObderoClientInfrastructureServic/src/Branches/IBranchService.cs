/*
 * Declares async branch operations: listing branches (inactive ones only on request), fetching one
 * branch by id, and updating one from a request object. Results come wrapped in IResult, and every
 * method accepts a cancellation token.
 */
using Obdero.Client.Infrastructure.Services.Api.Branches.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Branches;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Branches;

public interface IBranchService
{
    Task<IResult<IBranches>> GetBranchesAsync(bool includeInactive = false, CancellationToken cancelToken = default);
    Task<IResult<IBranch>> GetBranchAsync(int branchId, CancellationToken cancelToken = default);
    Task<IResult> UpdateBranchAsync(int branchId, DTUpdateBranchRequest updateBranchRequest, CancellationToken cancelToken = default);
}
