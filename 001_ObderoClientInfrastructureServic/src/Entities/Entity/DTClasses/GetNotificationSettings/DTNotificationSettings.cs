/*
 * Notification settings holding one optional time after which tomorrow's jobs are sent.
 */
using Obdero.Contracts.Frontend.Notification.GetNotificationSettings;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetNotificationSettings
{
    internal class DTNotificationSettings : INotificationSettings
    {
        public DateTime? SendJobsForTomorrowAfter { get; set; }
    }
}
