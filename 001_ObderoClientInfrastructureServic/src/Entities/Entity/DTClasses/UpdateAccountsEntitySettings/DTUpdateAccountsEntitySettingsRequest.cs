/*
 * Update body for accounts settings: the same three fields as DTAccountsEntitySettings, but
 * without its EntityId.
 */
using Obdero.Contracts.Frontend.Entities.AccountsEntitySettings;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateAccountsEntitySettings
{
    public class DTUpdateAccountsEntitySettingsRequest : IUpdateAccountsEntitySettings
    {
        public bool PurchaseOrderApprovalWorkflowEnabled { get; set; }

        public bool PurchaseOrderApprovalNotificationsEnabled { get; set; }

        public decimal PurchaseOrderApprovedThresholdPercentage { get; set; }
    }
}
