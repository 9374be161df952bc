/*
 * Reads and saves purchase-order approval limits for one user role; the read is scoped to a
 * read-only collection of application ids and returns a collection interface, while the save
 * returns only an untyped IResult.
 */
using Obdero.Client.Infrastructure.Services.Api.UserRoles.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PurchaseOrder;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.UserRoles
{
    public interface IUserRoleService
    {
        Task<IResult<IUserRolePurchaseOrderApprovalLimitCollection>> GetUserRolePurchaseOrderApprovalLimitAsync(int userRoleId, IReadOnlyCollection<int> applicationIds, System.Threading.CancellationToken cancelToken = default);
        Task<IResult> SaveUserRolePurchaseOrderApprovalLimitAsync(int userRoleId, DTUpdateUserRolePurchaseOrderApprovalLimit updateUserRolePurchaseOrderApprovalLimit);
    }
}
