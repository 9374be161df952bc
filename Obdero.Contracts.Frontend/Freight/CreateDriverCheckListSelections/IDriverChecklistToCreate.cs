/*
 * Checklist header: acceptance time, device and fleet ids, and a nullable driver employee id.
 */
using System;

namespace Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;

public interface IDriverChecklistToCreate
{
    DateTime AcceptedDateTimeUTC { get; }
    int MobilityDeviceId { get; }
    int FleetId { get; }
    int? DriverEmployeeId { get; }
}
