using Obdero.Contracts.Frontend.Dockets.PatchDocketItem;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses
{
    /// <summary>
    /// DTO for patching a docket item.
    /// </summary>
    public class DTDocketItemPatch : IDocketItemPatch
    {
        /// <inheritdoc cref="IDocketItemPatch.Serial" />
        public string Serial { get; set; }

        /// <inheritdoc cref="IDocketItemPatch.HandlingUnitTypeId" />
        public int? HandlingUnitTypeId { get; set; }

        /// <inheritdoc cref="IDocketItemPatch.Sscc" />
        public string Sscc { get; set; }
    }
}
