/*
 * Container movements as a plain IEnumerable, which can be enumerated but has no Count.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ContainerMovements;

public interface IContainerMovementCollection
{
    IEnumerable<IContainerMovement> ContainerMovements { get; }
}
