/*
 * Search result wrapper whose concrete ContainerMovements sequence is returned, as the same
 * instance, through the covariant IEnumerable interface member.
 */
using Obdero.Contracts.Frontend.ContainerMovements;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ContainerMovements.DTClasses
{
    internal class DTContainerMovementCollection : IContainerMovementCollection
    {
        public IEnumerable<DTContainerMovement> ContainerMovements { get; set; } = null!;

        IEnumerable<IContainerMovement> IContainerMovementCollection.ContainerMovements => ContainerMovements;
    }
}
