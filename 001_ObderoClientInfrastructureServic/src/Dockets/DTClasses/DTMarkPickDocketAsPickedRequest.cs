using Obdero.Contracts.Frontend.Dockets.MarkPickDocketAsPicked;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses
{
    /// <summary>
    /// DTO for requests to mark a pick docket as picked.
    /// </summary>
    internal class DTMarkPickDocketAsPickedRequest : IMarkPickDocketAsPickedRequest
    {
        /// <inheritdoc cref="IMarkPickDocketAsPickedRequest.ConfirmWithoutEdiResponse"/>
        public bool ConfirmWithoutEdiResponse { get; set; }
    }
}
