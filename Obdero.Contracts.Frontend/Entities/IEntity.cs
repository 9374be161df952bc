/*
 * Entity contract with no members, as listed by IEntities.
 */
namespace Obdero.Contracts.Frontend.Entities;

public interface IEntity
{
}
