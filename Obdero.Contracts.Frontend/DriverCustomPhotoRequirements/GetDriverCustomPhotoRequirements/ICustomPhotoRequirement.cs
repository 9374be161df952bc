/*
 * Contract with no members for one driver custom photo requirement.
 */
namespace Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.GetDriverCustomPhotoRequirements;

public interface ICustomPhotoRequirement
{
}
