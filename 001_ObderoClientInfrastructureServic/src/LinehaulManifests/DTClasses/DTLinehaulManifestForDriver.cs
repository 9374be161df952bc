/*
 * Describes one linehaul manifest as a driver sees it: its identity and status, route zones,
 * schedule, fleet and trailer codes, other drivers, instructions and the pickups and deliveries on
 * it. GetLinehaulManifestsForDriverAsync deserializes these inside DTLinehaulManifestsForDriver.
 * The class meets ILinehaulManifestForDriver through an explicit member for the list.
 */
using System;
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver;
using Obdero.ErpShared.Enums.Freight.Manifest;
using Obdero.ErpShared.Enums.Freight.Subcontractor;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    public class DTLinehaulManifestForDriver : ILinehaulManifestForDriver
    {
        public int ManifestId { get; set; }

        public string ManifestNumber { get; set; }

        public ManifestStatusCode ManifestStatus { get; set; }

        /// <summary>
        /// ConfirmedDateTime is a non-nullable DateTimeOffset, while the schedule dates below are
        /// nullable DateTime values without an offset.
        /// </summary>
        public DateTimeOffset ConfirmedDateTime { get; set; }

        public int LinehaulTripOrder { get; set; }

        public int BranchId { get; set; }

        /// <summary>
        /// The zone ids are nullable, so a manifest may carry no from or to zone.
        /// </summary>
        public int? FromZoneId { get; set; }

        public string FromZoneCode { get; set; }

        public int? ToZoneId { get; set; }

        public string ToZoneCode { get; set; }

        public int? LinehaulCodeId { get; set; }

        public string LinehaulCodeDescription { get; set; }

        public DateTime? ManifestDate { get; set; }

        public DateTime? ScheduledDepartureDateTime { get; set; }

        public DateTime? EstimatedArrivalDateTime { get; set; }

        public int? DeliveryDepotId { get; set; }

        public string Destination { get; set; }

        public int? FleetId { get; set; }

        public string FleetCode { get; set; }

        public int? FleetGroupId { get; set; }

        public bool ExclueFleetFromWorkshop { get; set; }

        public SubcontractorType? SubcontractorType { get; set; }

        public IEnumerable<string> TrailerCodes { get; set; }

        public IEnumerable<string> DollyCodes { get; set; }

        public string OtherDriverName { get; set; }

        public string OtherDriverPhoneNumber { get; set; }

        public string ChangeOverDriverName { get; set; }

        public string ChangeoverDriverPhoneNumber { get; set; }

        public string Instructions { get; set; }

        public bool HasLinehaulPickups { get; set; }

        public bool HasLinehaulDeliveries { get; set; }

        /// <summary>
        /// Concrete list used as the deserialization target. Interface callers see this same
        /// instance through the explicit property below.
        /// </summary>
        public List<DTLinehaulPickupOrDelivery> LinehaulPickupsAndDeliveries { get; set; }

        /// <summary>
        /// Returns the list itself typed as IEnumerable, so a null list is still null for interface
        /// callers, and a list that is set is the same object, not a copy.
        /// </summary>
        IEnumerable<ILinehaulPickupOrDelivery> ILinehaulManifestForDriver.LinehaulPickupsAndDeliveries => LinehaulPickupsAndDeliveries;
    }
}
