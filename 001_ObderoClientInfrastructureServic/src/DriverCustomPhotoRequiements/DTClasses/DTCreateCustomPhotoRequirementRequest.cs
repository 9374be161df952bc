/*
 * Request body that CustomPhotoRequirementService.CreateAsync posts as JSON; it names its owning
 * entity itself, since the create route carries no id.
 */
using Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.CreateDriverCustomPhotoRequirement;

namespace Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements.DTClasses
{
    public class DTCreateCustomPhotoRequirementRequest : ICreateCustomPhotoRequirementRequest
    {
        public int EntityId { get; set; }
        public int Order { get; set; }
        public string Code { get; set; }
        public string DriverInstructions { get; set; }
        public bool OnPickup { get; set; }
        public bool OnDelivery { get; set; }
    }
}
