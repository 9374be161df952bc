/*
 * Client-side data holder for one custom photo requirement, implementing ICustomPhotoRequirement.
 * OnPickup and OnDelivery are independent flags, and InactiveDateTime is nullable while the
 * last-modified stamp always holds a value.
 */
using System;
using Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.GetDriverCustomPhotoRequirements;

namespace Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements.DTClasses
{
  public class DTCustomPhotoRequirement : ICustomPhotoRequirement
  {
    public int CustomPhotoRequirementId { get; set; }

    public string Code { get; set; }

    public string DriverInstructions { get; set; }

    public bool OnPickup { get; set; }

    public bool OnDelivery { get; set; }

    public bool Inactive { get; set; }

    public DateTimeOffset LastModifiedDateTime { get; set; }

    public string LastModifiedBy { get; set; }

    public int Order { get; set; }

    public DateTimeOffset? InactiveDateTime { get; set; }
  }
}
