/*
 * One movement returned by the search, read as IContainerMovement; the null! on ContainerNumber
 * only suppresses the nullable warning, and PreAdviceId is a plain int next to a nullable
 * PreAdviceNumber.
 */
using Obdero.Contracts.Frontend.ContainerMovements;
using Obdero.ErpShared.Enums.Freight.Wharf;

namespace Obdero.Client.Infrastructure.Services.Api.ContainerMovements.DTClasses
{
    internal class DTContainerMovement : IContainerMovement
    {
        public string ContainerNumber { get; set; } = null!;
        public int MovementId { get; set; }
        public int EntityId { get; set; }
        public int BranchId { get; set; }
        public ContainerMovementStatus Status { get; set; }

        public int PreAdviceId { get; set; }
        public string? PreAdviceNumber { get; set; }
    }
}
