/*
 * Container movement holds contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.ContainerMovements;

public interface IContainerMovementHolds
{
}
