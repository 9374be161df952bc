/*
 * Release holds for one container movement; each release time is nullable, and ContainerMovementId
 * also supplies the route when UpdateContainerMovementHoldsAsync sends the object.
 */
using Obdero.Contracts.Frontend.ContainerMovements;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.ContainerMovements.DTClasses
{
    public class DTContainerMovementHolds : IContainerMovementHolds
    {
        public int ContainerMovementId { get; set; }
        public DateTimeOffset? ClearedDateTime { get; set; }
        public DateTimeOffset? CustomsReleaseDateTime { get; set; }
        public DateTimeOffset? ShippingLineReleaseDateTime { get; set; }
        public DateTimeOffset? BiosecurityReleaseDateTime { get; set; }
        public DateTimeOffset? PortReleaseDateTime { get; set; }
    }
}
