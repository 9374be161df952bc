/*
 * Empty contract for one user role purchase order approval limit.
 */
namespace Obdero.Contracts.Frontend.PurchaseOrder;

public interface IUserRolePurchaseOrderApprovalLimit
{
}
