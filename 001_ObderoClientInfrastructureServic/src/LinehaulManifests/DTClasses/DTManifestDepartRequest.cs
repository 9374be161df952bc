/*
 * Body that DepartManifestAsync posts: the departure time with its offset and whether it was made
 * via a mobility device.
 */
using Obdero.Contracts.Frontend.Freight.LinehaulManifests;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    public class DTManifestDepartRequest : IManifestDepartRequest
    {
        public DateTimeOffset DepartDateTimeOffset { get; set; }

        public bool DepartedViaMobilityDevice { get; set; }
    }
}
