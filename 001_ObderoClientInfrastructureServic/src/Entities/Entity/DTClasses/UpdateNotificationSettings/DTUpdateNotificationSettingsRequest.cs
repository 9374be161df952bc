/*
 * Update body carrying the optional send-after time for tomorrow's jobs; null is sent as null.
 */
using Obdero.Contracts.Frontend.Notification.PutNotificationSettings;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateNotificationSettings
{
    internal class DTUpdateNotificationSettingsRequest : IUpdateNotificationSettingsRequest
    {
        public DateTime? SendJobsForTomorrowAfter { get; set; }
    }
}
