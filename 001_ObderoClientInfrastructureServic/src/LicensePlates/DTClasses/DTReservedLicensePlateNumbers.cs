/*
 * Reservation result: the plate numbers handed back, as a sequence of strings behind
 * IReservedLicensePlateNumbers.
 */
using Obdero.Contracts.Frontend.LicensePlates.ReserveLicensePlateNumbers;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses
{
    public class DTReservedLicensePlateNumbers : IReservedLicensePlateNumbers
    {
        public IEnumerable<string> LicensePlateNumbers { get; set; }
    }
}
