/*
 * Update body for SMS settings with the same fields as DTSmsSettings; the times are non-nullable,
 * so unset ones serialize as DateTime.MinValue.
 */
using Obdero.Contracts.Frontend.Notification.PutNotificationSettings;
using Obdero.ErpShared.Enums.Notification;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateSmsNotificationSettings
{
    public class DTUpdateSmsSettingsRequest : IUpdateSmsSettingsRequest
    {
        public SmsProvider Provider { get; set; }
        public string Sid { get; set; }
        public string AuthToken { get; set; }
        public DateTime EarliestTime { get; set; }
        public DateTime LatestTime { get; set; }
    }
}
