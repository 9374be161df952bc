/*
 * Wraps the concrete photo requirement list; the explicit interface property returns the same
 * instance as ICustomPhotoRequirement items through IReadOnlyCollection covariance, without
 * copying.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.GetDriverCustomPhotoRequirements;

namespace Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements.DTClasses
{
  public class DTCustomPhotoRequirements : ICustomPhotoRequirements
  {
    public IReadOnlyCollection<DTCustomPhotoRequirement> Requirements { get; set; }


    IReadOnlyCollection<ICustomPhotoRequirement> ICustomPhotoRequirements.Requirements => Requirements;
  }
}
