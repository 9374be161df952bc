/*
 * Entity freight settings contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Entities.EntityFreightSettings;

public interface IEntityFreightSettings
{
}
