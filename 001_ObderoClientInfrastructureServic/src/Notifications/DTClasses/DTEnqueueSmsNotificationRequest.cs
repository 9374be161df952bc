/*
 * Describes an SMS to queue for an entity: the body, the phone number, an optional send time with
 * offset, and an optional parent id and parent record type id.
 */
using Obdero.Contracts.Frontend.Notification.EnqueueSmsNotification;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Notifications.DTClasses
{
    public class DTEnqueueSmsNotificationRequest : IEnqueueSmsNotificationRequest
    {
        public int EntityId { get; set; }

        public string Body { get; set; }

        public string PhoneNumber { get; set; }

        public DateTimeOffset? SendAt { get; set; }

        public int? ParentId { get; set; }

        public int? ParentRecordTypeId { get; set; }
    }
}
