/*
 * SMS settings as read: provider enum, Sid, auth token, and the earliest and latest times, both as
 * non-nullable DateTime.
 */
using Obdero.Contracts.Frontend.Notification.GetSmsSettings;
using Obdero.ErpShared.Enums.Notification;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetSmsNotificationSettings
{
    internal class DTSmsSettings : ISmsSettings
    {
        public SmsProvider Provider { get; set; }
        public string Sid { get; set; }
        public string AuthToken { get; set; }
        public DateTime EarliestTime { get; set; }
        public DateTime LatestTime { get; set; }
    }
}
