/*
 * Driver custom photo requirements, listed read-only through the Requirements property.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.GetDriverCustomPhotoRequirements;

public interface ICustomPhotoRequirements
{
    IReadOnlyCollection<ICustomPhotoRequirement> Requirements { get; }
}
