/*
 * One relocation job as read by the lookup and search calls; the confirmation fields are nullable,
 * and JobNumber stays null until assigned despite its non-null declaration.
 */
#nullable enable

using System;
using Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobs;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTRelocationJob : IRelocationJob
    {
        public int JobId { get; set; }
        public DateTimeOffset MovementDateTime { get; set; }
        public string JobNumber { get; set; } = null!;
        public int WarehouseId { get; set; }
        public DateTimeOffset? ConfirmedDateTime { get; set; }
        public string? ConfirmedBy { get; set; }
        public bool Inactive { get; set; }
    }
}
