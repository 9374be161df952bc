/*
 * Holds a user role id, an application id and that pair's decimal approval limit, as built by
 * ToResultAsync in UserRoleService's approval-limit query.
 */
using Obdero.Contracts.Frontend.PurchaseOrder;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.UserRoles.DTClasses.GetUserRolePurchaseOrderApprovalLimit
{
    internal class DTUserRolePurchaseOrderApprovalLimit : IUserRolePurchaseOrderApprovalLimit
    {
        public int UserRoleId { get; set; }

        public int ApplicationId { get; set; }

        public decimal ApprovalLimit { get; set; }
    }
}
