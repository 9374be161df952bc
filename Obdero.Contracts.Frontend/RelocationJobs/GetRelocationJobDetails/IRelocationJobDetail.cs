/*
 * Empty contract for one relocation job detail; declares no members.
 */
namespace Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobDetails;

public interface IRelocationJobDetail
{
}
