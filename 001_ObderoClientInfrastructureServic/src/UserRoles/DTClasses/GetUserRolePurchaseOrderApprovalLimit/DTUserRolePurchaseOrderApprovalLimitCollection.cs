/*
 * Wraps the approval-limit rows returned for one role and exposes them through the contract
 * interface.
 */
using Obdero.Contracts.Frontend.PurchaseOrder;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.UserRoles.DTClasses.GetUserRolePurchaseOrderApprovalLimit
{
    internal class DTUserRolePurchaseOrderApprovalLimitCollection : IUserRolePurchaseOrderApprovalLimitCollection
    {
        public IReadOnlyCollection<DTUserRolePurchaseOrderApprovalLimit>? UserRolePurchaseOrderApprovalLimits { get; set; }

        /// <summary>
        /// IReadOnlyCollection&lt;T&gt; is covariant, so this as cast succeeds for any collection
        /// of the concrete rows and yields the same object, while null stays null.
        /// </summary>
        IReadOnlyCollection<IUserRolePurchaseOrderApprovalLimit>? IUserRolePurchaseOrderApprovalLimitCollection.UserRolePurchaseOrderApprovalLimits
            => UserRolePurchaseOrderApprovalLimits as IReadOnlyCollection<IUserRolePurchaseOrderApprovalLimit>;
    }
}
