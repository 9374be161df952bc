/*
 * Holds the warning text the depart call deserializes from the server response.
 */
using Obdero.Contracts.Frontend.Freight.LinehaulManifests;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    internal class DTManifestDepartResult : IManifestDepartResult
    {
        public string WarningMessage { get; set; }
    }
}
