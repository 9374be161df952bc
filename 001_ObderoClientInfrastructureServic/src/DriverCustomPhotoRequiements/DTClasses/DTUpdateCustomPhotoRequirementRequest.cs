/*
 * Update request body for a custom photo requirement. It carries only order, code, driver
 * instructions and the pickup and delivery flags, with no id, inactive state or audit fields.
 */
using Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.UpdateDriverCustomPhotoRequirement;

namespace Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements.DTClasses
{
  public class DTUpdateCustomPhotoRequirementRequest : IUpdateCustomPhotoRequirementRequest
  {
    public int Order { get; set; }

    public string Code { get; set; }

    public string DriverInstructions { get; set; }

    public bool OnPickup { get; set; }

    public bool OnDelivery { get; set; }
  }
}
