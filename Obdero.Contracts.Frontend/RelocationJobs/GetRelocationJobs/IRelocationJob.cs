/*
 * Empty contract for one relocation job; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobs;

public interface IRelocationJob
{
}
