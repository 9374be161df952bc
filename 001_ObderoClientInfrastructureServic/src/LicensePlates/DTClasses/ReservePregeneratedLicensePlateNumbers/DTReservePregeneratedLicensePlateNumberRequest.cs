/*
 * Holds a warehouse ID and a reservation count behind
 * IReservePregeneratedLicensePlateNumbersRequest, the same two values as
 * DTReserveLicensePlateNumbersRequest.
 */
using Obdero.Contracts.Frontend.LicensePlates.ReservePregeneratedLicensePlateNumbers;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses.ReservePregeneratedLicensePlateNumbers
{
    class DTReservePregeneratedLicensePlateNumberRequest : IReservePregeneratedLicensePlateNumbersRequest
    {
        public int WarehouseId { get; set; }

        public int ReservationCount { get; set; }
    }
}
