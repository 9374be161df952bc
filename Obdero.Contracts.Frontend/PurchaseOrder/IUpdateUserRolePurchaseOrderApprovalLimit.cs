/*
 * Empty request contract for updating a role's purchase order approval limit.
 */
namespace Obdero.Contracts.Frontend.PurchaseOrder;

public interface IUpdateUserRolePurchaseOrderApprovalLimit
{
}
