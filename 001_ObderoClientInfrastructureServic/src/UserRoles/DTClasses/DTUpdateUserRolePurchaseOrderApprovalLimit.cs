/*
 * Request body that sets one application's purchase-order approval limit; UserRoleService sends it
 * as JSON in a PUT, with the role id in the URL.
 */
using Obdero.Contracts.Frontend.PurchaseOrder;

namespace Obdero.Client.Infrastructure.Services.Api.UserRoles.DTClasses
{
    public class DTUpdateUserRolePurchaseOrderApprovalLimit : IUpdateUserRolePurchaseOrderApprovalLimit
    {
        public int ApplicationId { get; set; }

        public decimal PurchaseOrderApprovalLimit { get; set; }
    }
}
