/*
 * Declares fleet operations keyed by fleet id. It covers reading and updating extended details,
 * reading, updating and clearing next availability, and reading and adding hourly rates.
 */
using Obdero.Client.Infrastructure.Services.Api.Fleets.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Fleets.GetNextAvailability;
using Obdero.Contracts.Frontend.Fleets.GetRatePerHour;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Fleets
{
    public interface IFleetService
    {
        Task<IResult<DTFleetExtendedDetail>> GetFleetExtendedDetailsByIdAsync(int fleetId);
        Task<IResult> UpdateFleetExtendedDetailsByIdAsync(int fleetId, DTUpdateFleetExtendedDetailsRequest updateFleetExtendedDetailsRequest);
        Task<IResult> ClearFleetNextAvailabilityAsync(int fleetId);
        /// <summary>
        /// The cancellation token has no default here, and the rate read below has none either.
        /// </summary>
        Task<IResult<IFleetNextAvailability>> GetFleetNextAvailabilityByIdAsync(int fleetId, CancellationToken cancellationToken);
        Task<IResult> UpdateFleetNextAvailabilityByIdAsync(int fleetId, DTUpdateFleetNextAvailabilityRequest fleetNextAvailability);
        /// <summary>
        /// latestEffectiveDate is nullable and latestOnly is required, and the result is a sequence
        /// of rate records.
        /// </summary>
        Task<IResult<IEnumerable<IFleetRatePerHour>>> GetFleetRatePerHourByIdAsync(int fleetId, DateTime? latestEffectiveDate, bool latestOnly, CancellationToken cancellationToken);
        Task<IResult> AddFleetRatePerHourByIdAsync(int fleetId, DTAddFleetRatePerHourRequest ratePerHour);
    }
}
