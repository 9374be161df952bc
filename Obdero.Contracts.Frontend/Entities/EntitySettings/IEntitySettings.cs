/*
 * Entity settings contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entities.EntitySettings;

public interface IEntitySettings
{
}
