/*
 * Exposes user role purchase order approval limits as a read-only collection with Count.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PurchaseOrder;

public interface IUserRolePurchaseOrderApprovalLimitCollection
{
    IReadOnlyCollection<IUserRolePurchaseOrderApprovalLimit> UserRolePurchaseOrderApprovalLimits { get; }
}
