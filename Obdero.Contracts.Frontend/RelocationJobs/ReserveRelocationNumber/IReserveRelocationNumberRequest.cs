/*
 * Empty request contract for reserving a relocation number; no members.
 */
namespace Obdero.Contracts.Frontend.RelocationJobs.ReserveRelocationNumber;

public interface IReserveRelocationNumberRequest
{
}
