/*
 * Carries the data sent to create a driver checklist: the acceptance time, the mobility device,
 * the fleet and an optional driver employee id.
 */
using Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Runsheets.DTClasses
{
    public class DTDriverChecklistToCreate : IDriverChecklistToCreate
    {
        public DateTime AcceptedDateTimeUTC { get; set; }

        public int MobilityDeviceId { get; set; }

        public int FleetId { get; set; }

        public int? DriverEmployeeId { get; set; }


    }
}
