/*
 * Optional latitude and longitude; an instance can fill a new attachment's Position.
 */
using Obdero.Contracts.Frontend.Locations;

namespace Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses
{
    public class DTPoint : IPoint
    {
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
