/*
 * Typed shape of each entry in the runsheet checklist list that GetDriverChecklistsAsync
 * deserialises: id, checklist type, fleet code, driver, device and accepted time, all settable so
 * the deserialiser can fill them.
 */
using System;
using Obdero.Contracts.Frontend.Freight.GetDriverChecklistsForRunsheet;
using Obdero.ErpShared.Enums.Freight.Fleet;

namespace Obdero.Client.Infrastructure.Services.Api.Runsheets.DTClasses
{
    public class DTDriverChecklistForRunsheetReturned : IDriverChecklistForRunsheetReturned
    {
        public int DriverChecklistId { get; set; }
        public DriverChecklistType Type { get; set; }
        public string FleetCode { get; set; }
        public string Driver { get; set; }
        public string Device { get; set; }
        public DateTime Accepted { get; set; }
    }
}
