/*
 * Empty response contract for a created relocation job; no members.
 */
namespace Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJob;

public interface ICreatedRelocationJobResponse
{
}
