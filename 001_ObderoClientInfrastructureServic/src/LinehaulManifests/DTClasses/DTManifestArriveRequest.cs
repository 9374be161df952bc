/*
 * Body that ArriveManifestAsync posts: the arrival time, optional assistance code ids for a main
 * and a second driver, and the source of the arrival.
 */
using System;
using Obdero.Contracts.Frontend.Freight.LinehaulManifests;
using Obdero.ErpShared.Enums.Freight.Manifest;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    public class DTManifestArriveRequest : IManifestArriveRequest
    {
        public DateTime ArrivedDateTime { get; set; }

        public int? MainDriverAssistanceCodeId { get; set; }

        public int? SecondDriverAssistanceCodeId { get; set; }

        public ManifestArriveSource Source { get; set; }
    }
}
