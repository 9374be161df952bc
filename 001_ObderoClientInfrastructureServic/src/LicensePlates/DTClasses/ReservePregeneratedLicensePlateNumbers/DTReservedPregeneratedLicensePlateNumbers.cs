/*
 * Response type of the pregenerated reservation call: a read-only collection of reserved plate
 * numbers, returned to callers through its interface.
 */
using Obdero.Contracts.Frontend.LicensePlates.ReservePregeneratedLicensePlateNumbers;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses.ReservePregeneratedLicensePlateNumbers
{
    class DTReservedPregeneratedLicensePlateNumbers : IReservedPregeneratedLicensePlateNumbers
    {
        public IReadOnlyCollection<string> LicensePlateNumbers { get; set; }
    }
}
