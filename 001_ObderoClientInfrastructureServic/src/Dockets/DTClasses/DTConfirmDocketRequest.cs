using Obdero.Contracts.Frontend.Dockets.ConfirmDocket;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses
{
    /// <summary>
    /// DTO for requests to confirm a docket.
    /// </summary>
    internal class DTConfirmDocketRequest : IConfirmDocketRequest
    {
        /// <inheritdoc cref="IConfirmDocketRequest.ConfirmWithoutEdiResponse"/>
        public bool ConfirmWithoutEdiResponse { get; set; }
    }
}
