/*
 * Empty contract for one relocation job detail to create.
 */
namespace Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJobDetails;

public interface IRelocationJobDetailToCreate
{
}
