/*
 * Accounts settings of one entity: purchase order approval workflow and notification switches, and
 * the approved threshold percentage held as decimal.
 */
using Obdero.Contracts.Frontend.Entities.AccountsEntitySettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetAccountsEntitySettings
{
    public class DTAccountsEntitySettings : IAccountsEntitySettings
    {
        public int EntityId { get; set; }
        public bool PurchaseOrderApprovalWorkflowEnabled { get; set; }

        public bool PurchaseOrderApprovalNotificationsEnabled { get; set; }

        public decimal PurchaseOrderApprovedThresholdPercentage { get; set; }
    }
}
