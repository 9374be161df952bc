/*
 * Empty contract for a GPS history collection; declares no members.
 */
namespace Obdero.Contracts.Frontend.GpsHistory;

public interface IGpsHistoryCollection
{
}
